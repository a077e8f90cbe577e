/*
 * Tracks a currency balance from a currency service, splitting it into an acknowledged amount and
 * a newly awarded, unacknowledged amount. Loads and AddQty both pass the server quantity to
 * ProcessQtyResponse, which compares it with the last acknowledged quantity stored in PlayerPrefs.
 * The service and polling components are added lazily to the same GameObject.
 */
using System.Collections;
using UnityEngine;

public class GenericTWCurrencyModel<ServiceType, GetRequestType, AddRequestType> : AbstractTWSModel<GetRequestType>, MyCurrencyModel where ServiceType : MonoBehaviour, CurrencyService<GetRequestType, AddRequestType> where GetRequestType : ServiceRequest, GetCurrencyRequest where AddRequestType : ServiceRequest, AddCurrencyRequest
{
	public ServiceType m_service;
	public LoadableModelPolling m_polling;
	private int m_qty;
	private int m_unackedAwardQty;
	private bool m_isFirstRunAward;

    public override float TTL { get { return 60.0f; } }
	public int Qty { get { return m_qty; } }
	public int UnackedAwardQty { get { return m_unackedAwardQty; } set { m_unackedAwardQty = value; } }
	public bool IsFirstRunAward { get { return m_isFirstRunAward; } }
	
	public void AddQty(int qty)
	{
		var req = GetCurrencyService().AddQty(AccountModel.UUID, qty);
		StartCoroutine(DoAddQty(req));
	}
	
	public void AckAward()
	{
		m_unackedAwardQty = 0;
		m_isFirstRunAward = false;
		LastAckedQty = Qty;
	}

	void OnApplicationPause(bool p)
	{
		if(!p && IsLoaded) {
			Reload();
		}
	}

	public void StartPolling(bool immediate)
	{
		GetPollingService().StartPolling(immediate);
	}

	public void StopPolling()
	{
		GetPollingService().StopPolling();
	}

	public override void Reload()
	{
		// Polling state is captured before base.Reload and restored afterwards, without an
		// immediate poll.
		bool pollingStatus = GetPollingService().IsPolling;
		base.Reload();
		if(pollingStatus) {
			StartPolling(false);
		}
	}
	
	public void UpdateQty(int newQty, bool notify)
	{
		m_qty = newQty;
		SetIsLoaded(true);
		if(notify) {
			NotifyUpdate(true);
		}
	}

	protected override GetRequestType CreateLoadRequest()
	{
		string uuid = AccountModel.UUID;
		return GetCurrencyService().RequestMyQty(uuid);
	}

    protected override void ProcessSuccessResponse(GetRequestType req)
    {
		ProcessQtyResponse(req.Qty);
    }

	/// <summary>
	/// With no stored baseline (-1), a quantity under 80 counts as a first-run award, e.g. 50 gives
	/// 50 unacknowledged, while 80 or more is acknowledged at once. Otherwise a rise sets the
	/// unacknowledged amount to the difference (baseline 100, new 130 gives 30), and a drop lowers
	/// the baseline and clears it.
	/// </summary>
	private void ProcessQtyResponse(int newQty)
	{
		int lastAckedQty = LastAckedQty;
		if(lastAckedQty == -1) {
			if(newQty < 80) {
				m_isFirstRunAward = true;
				m_unackedAwardQty = newQty;
			} else {
				// m_qty must be set first because AckAward stores Qty as the new baseline.
				m_qty = newQty;
				AckAward();
			}
		} else if(newQty > lastAckedQty) {
			m_unackedAwardQty = newQty - lastAckedQty;
		} else if(newQty < lastAckedQty) {
			LastAckedQty = newQty;
			m_unackedAwardQty = 0;
		}
		
		UpdateQty(newQty, false);
	}

	protected override void DoUnload()
	{
		m_qty = 0;
		m_unackedAwardQty = 0;
		m_isFirstRunAward = false;
		StopPolling();
	}

	protected ServiceType GetCurrencyService()
	{
		if(m_service == null) {
            m_service = gameObject.AddComponent<ServiceType>();
		}
		
		return m_service;
	}

	protected LoadableModelPolling GetPollingService()
	{
		if(m_polling == null) {
			lock(this) {
				// In case another thread created it while we waited
				if(m_polling == null) {
					var pe = gameObject.AddComponent<LoadableModelPolling>();
					pe.Model = this;
					m_polling = pe;
				}
			}
		}
		
		return m_polling;
	}

	private int LastAckedQty { 
		get { return PlayerPrefs.GetInt(LastAckedPlayerPrefKey, -1); } 
		// The clamp keeps stored values at zero or more, so -1 only appears when the key is
		// missing.
		set { PlayerPrefs.SetInt(LastAckedPlayerPrefKey, Mathf.Clamp(value, 0, int.MaxValue)); }
	}

	/// <summary>
	/// GetType includes the generic arguments, so each closed currency model gets its own key.
	/// </summary>
	private string LastAckedPlayerPrefKey { get { return GetType().ToString() + "_lastAckedQty"; } }

	private IEnumerator DoAddQty(AddRequestType req)
	{
		yield return StartCoroutine(req.Execute(this));
		
		if(req.IsError) {
			Debug.LogError("Error adding gold notes: '" + req.Error + "'");
		} else {
			ProcessQtyResponse(req.Qty);
			NotifyUpdate(true);
		}
	}
}
