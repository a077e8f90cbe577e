/// <summary>
/// Reads the server's XML answer to a credit boost call as each element closes. It fills three
/// integer properties for the model to read, and turns a failed success element into an error. The
/// base handler runs first on every element. Elements are matched by exact name, and any other
/// element is left to the base class. A value that is not an integer leaves its property unchanged,
/// at 0 unless an earlier element set it.
/// </summary>
public class CreditBoostRequest : TWMonoXmlServiceRequest
{
    private int m_CreditBoost;
    private int m_CreditBoostMax;
    private int m_GoldNotes;

    public CreditBoostRequest(ServiceRequestContent req)
        :base(req)
    {
    }

    public int CreditBoost
    {
        get { return m_CreditBoost; }
        protected set { m_CreditBoost = value; }
    }

    public int CreditBoostMax
    {
        get { return m_CreditBoostMax; }
        protected set { m_CreditBoostMax = value; }
    }

    public int CurrentGoldNotes
    {
        get { return m_GoldNotes; }
        protected set { m_GoldNotes = value; }
    }

    private static string ELEM_SUCCESS = "success";
    private static string ELEM_BOOST = "credit_boosts";
    private static string ELEM_MAX_BOOST = "max_credit_boosts";
    private static string ELEM_CREDITS = "credits";

    protected override void ReqOnEndElement(string name)
    {
        base.ReqOnEndElement(name);

        if (name == ELEM_SUCCESS)
        {
            bool boolResult = false;
            int intResult = 0;
            // Only "true" or an integer 0 counts as success: "true" gives 0, and "0" fails the
            // bool parse but parses to 0. "false" parses as a bool but not as an integer, so it
            // becomes 1, like any other text.
            string valueString = GetElementContent();
            if (bool.TryParse(valueString, out boolResult) && boolResult)
            {
                intResult = 0;
            }
            else if (!int.TryParse(valueString, out intResult))
            {
                intResult = 1;
            }

            // For example "3" or "false" are kept as the error text with the response-error type,
            // while "0" sets no error.
            if (intResult != 0)
            {
                SetError(valueString, ErrorType.RESPONSE_ERROR_MESSAGE);
            }
        }
        else if (name == ELEM_BOOST)
        {
            string valueString = GetElementContent();
            int intResult = 0;
            if (int.TryParse(valueString, out intResult))
            {
                CreditBoost = intResult;
            }
        }
        else if (name == ELEM_MAX_BOOST)
        {
            string valueString = GetElementContent();
            int intResult = 0;
            if (int.TryParse(valueString, out intResult))
            {
                CreditBoostMax = intResult;
            }
        }
        else if (name == ELEM_CREDITS)
        {
            string valueString = GetElementContent();
            int intResult = 0;
            if (int.TryParse(valueString, out intResult))
            {
                CurrentGoldNotes = intResult;
            }
        }
    }
}
