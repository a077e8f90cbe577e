/// <summary>
/// Purchase request result codes, with RESULT_OK at ordinal 0 and the failure codes after it.
/// </summary>
public enum RequestPurchaseResponseCode
{
    RESULT_OK,
    RESULT_USER_CANCELED,
    RESULT_SERVICE_UNAVAILABLE,
    RESULT_BILLING_UNAVAILABLE,
    RESULT_ITEM_UNAVAILABLE,
    RESULT_DEVELOPER_ERROR,
    RESULT_ERROR
}
