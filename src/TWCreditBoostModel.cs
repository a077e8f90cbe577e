/*
 * Keeps the player's credit boost count and its maximum, and fetches both from the server through
 * a lazily created service component. The base class drives loading with CreateLoadRequest and
 * ProcessSuccessResponse. A successful load then chains a separate coroutine for the maximum.
 * Purchases run their own coroutine and report the result through notifications. Both values are
 * mirrored in PlayerPrefs, so a restart starts from the last known numbers.
 */
using System.Collections;
using UnityEngine;

public class TWCreditBoostModel : AbstractTWSModel<CreditBoostRequest>, CreditBoostModel, CoLoadableModel, LoadableModel, Model
{
    private const string CREDIT_BOOST = "CreditBoost";
    private const string CREDIT_BOOST_MAX = "CreditBoostMax";

    public CreditBoostService m_CreditBoostService;

    private int m_creditBoost;
    private int m_creditBoostMax = 4;

    /// <summary>
    /// Cached values give a usable state before the server answers. GetInt returns 0 for a missing
    /// key, which overwrites the field default, so 0 is replaced by 4 and saved. The engine allows
    /// no PlayerPrefs call in a component's constructor, so this runs on Awake.
    /// </summary>
    private void Awake()
    {
        m_creditBoost = PlayerPrefs.GetInt(CREDIT_BOOST);
        m_creditBoostMax = PlayerPrefs.GetInt(CREDIT_BOOST_MAX);
        if (m_creditBoostMax == 0)
        {
            m_creditBoostMax = 4;
            PlayerPrefs.SetInt(CREDIT_BOOST_MAX, m_creditBoostMax);
        }
    }

    protected override CreditBoostRequest CreateLoadRequest()
    {
        // The account UUID ties the count to the current player. The maximum request below sends
        // no UUID.
        CreditBoostRequest req = GetCreditBoostService().GetCreditBoost(AccountModel.UUID);
        return req;
    }

    protected override void ProcessSuccessResponse(CreditBoostRequest req)
    {
        // An error set while parsing the response, such as a non-zero success value, can still
        // arrive here and is only logged. In that case the cached count stays as it was.
        if (req.IsError)
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::ProcessSuccessResponse() error: " + req.Error);
        }
        else
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::ProcessSuccessResponse() CreditBoost: " + req.CreditBoost);
            CreditBoost = req.CreditBoost;

            // The maximum is fetched only after a successful count. If the count request fails,
            // the cached or default maximum of 4 stays in use.
            GetMaxCreditBoost();
        }
    }

    private void GetMaxCreditBoost()
    {
        CreditBoostRequest req = GetCreditBoostService().GetMaxCreditBoost();
        StartCoroutine(DoGetMaxCreditBoost(req));
    }

    IEnumerator DoGetMaxCreditBoost(CreditBoostRequest req)
    {
        // Waits for the request coroutine to finish before reading its parsed fields, which are
        // unset until then.
        yield return StartCoroutine(req.Execute(this));
        if (req.IsError)
        {

            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoGetMaxCreditBoost() error: " + req.Error);
        }
        else
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoGetMaxCreditBoost() MaxCreditBoost: " + req.CreditBoostMax);
            // Saved so the next start uses the server's maximum. A stored 0 is turned back into 4
            // by Awake.
            m_creditBoostMax = req.CreditBoostMax;
            PlayerPrefs.SetInt(CREDIT_BOOST_MAX, m_creditBoostMax);
        }
    }

    protected override void DoUnload()
    {
    }

    protected CreditBoostService GetCreditBoostService()
    {
        if (m_CreditBoostService == null)
        {
            // Created on first use on this same GameObject, unless a service was assigned to the
            // public field.
            m_CreditBoostService = gameObject.AddComponent<TWCreditBoostService>();
        }
        return m_CreditBoostService;
    }

    private void ResetCreditBoostService()
    {
        if (m_CreditBoostService != null)
        {
            m_CreditBoostService.CancelInvoke();
        }
    }

    public int CreditBoost
    {
        get { return m_creditBoost; }
        set
        {
            m_creditBoost = value;
            // Every assignment writes PlayerPrefs, which includes the load and purchase results.
            PlayerPrefs.SetInt(CREDIT_BOOST, m_creditBoost);
        }
    }

    public int CreditBoostMax
    {
        // Read-only; it changes only in Awake and after the maximum request.
        get { return m_creditBoostMax; }
    }

    public void PurcahseCreditBoost()
    {
        CreditBoostRequest req = GetCreditBoostService().PurcahseCreditBoost(AccountModel.UUID);
        StartCoroutine(DoPurchaseCreditBoost(req));
    }

    IEnumerator DoPurchaseCreditBoost(CreditBoostRequest req)
    {
        yield return StartCoroutine(req.Execute(this));
        if (req.IsError)
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoPurchaseCreditBoost() error: " + req.Error);

            // Listeners get the error text from the response.
            NotificationBus.Get.Dispatch(LLNotifications.PURCHASE_CREDIT_BOOST_FAILED, req.Error);
            
        }
        else
        {
            Debug.Log("[" + Time.time + "] - " + GetType() + "::DoPurchaseCreditBoost() CreditBoost: " + req.CreditBoost + "  Current Gold Notes: " + req.CurrentGoldNotes);
            // The server returns the new count and gold note balance. Both are applied before the
            // success notification goes out, so listeners see updated values.
            CreditBoost = req.CreditBoost;
            ServiceLocator.Get.GetService<MyGoldNotesModel>().UpdateQty(req.CurrentGoldNotes, true);

            NotificationBus.Get.Dispatch(LLNotifications.PURCHASE_CREDIT_BOOST_SUCCESS);            
        }
    }

    public bool CanIncrementCreditBoost()
    {
        // Strict comparison: with a count of 3 and a maximum of 4 this returns true, and at 4 of 4
        // it returns false.
        if (CreditBoost < CreditBoostMax)
        {
            return true;
        }

        return false;
    }
}
