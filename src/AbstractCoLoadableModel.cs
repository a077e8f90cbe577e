using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the behaviour models that load in a coroutine. Load starts a load unless the model is
/// loaded or loading; LoadCoroutine does the same for a caller that waits on it; Reload cancels,
/// unloads and loads again. A subclass does the work in DoLoadCoroutine and ends it with LoadSuccess
/// or LoadFail, which raise LoadSucceeded or LoadFailed.
/// </summary>
public abstract class AbstractCoLoadableModel : MonoBehaviour, CoLoadableModel
{
	public event EventHandler LoadSucceeded;
	public event EventHandler LoadFailed;

	private bool m_isLoaded;
	private bool m_isLoadInProgress;
	private float m_lastSuccessfulLoadTime;
	private bool m_isError;
	private ErrorType m_errorType;
	private string m_errorMessage;

	public virtual bool IsLoaded
	{
		get { return m_isLoaded; }
	}

	public bool IsExpired
	{
		get { return IsLoaded && Time.time - m_lastSuccessfulLoadTime > TTL * 60.0f; }
	}

	public float LastSuccessfulLoadTime
	{
		get { return m_lastSuccessfulLoadTime; }
	}

	/// <summary>
	/// In minutes; the model never expires unless a subclass sets one.
	/// </summary>
	public virtual float TTL
	{
		get { return float.PositiveInfinity; }
	}

	public bool IsError
	{
		get { return m_isError; }
	}

	public ErrorType ErrorType
	{
		get { return m_errorType; }
	}

	public string ErrorMessage
	{
		get { return m_errorMessage; }
	}

	protected bool IsLoadInProgress
	{
		get { return m_isLoadInProgress; }
	}

	public void Load()
	{
		if (!IsLoaded && !m_isLoadInProgress)
		{
			StartCoroutine(LoadCoroutine());
		}
	}

	/// <summary>
	/// Ends at once when loaded; while another load runs, waits for it to end.
	/// </summary>
	public IEnumerator LoadCoroutine()
	{
		if (IsLoaded)
		{
			yield break;
		}
		if (m_isLoadInProgress)
		{
			while (m_isLoadInProgress)
			{
				yield return null;
			}
			yield break;
		}
		m_isLoadInProgress = true;
		ClearError();
		yield return StartCoroutine(DoLoadCoroutine());
	}

	/// <summary>
	/// Stops every coroutine of this model.
	/// </summary>
	public bool CancelLoad()
	{
		if (!m_isLoadInProgress)
		{
			return false;
		}
		StopAllCoroutines();
		m_isLoadInProgress = false;
		return true;
	}

	public virtual void Reload()
	{
		CancelLoad();
		Unload();
		Load();
	}

	public void Unload()
	{
		DoUnload();
		Unloaded();
	}

	protected abstract IEnumerator DoLoadCoroutine();

	protected abstract void DoUnload();

	protected virtual void LoadSuccess()
	{
		m_isLoadInProgress = false;
		m_isLoaded = true;
		m_lastSuccessfulLoadTime = Time.time;
		NotifyUpdate(true);
	}

	protected void LoadFail(ErrorType type, string message)
	{
		m_isLoadInProgress = false;
		m_isLoaded = false;
		m_isError = true;
		m_errorType = type;
		m_errorMessage = message;
		NotifyUpdate(false);
	}

	protected void SetIsLoaded(bool isLoaded)
	{
		m_isLoaded = isLoaded;
	}

	/// <summary>
	/// Tells the listeners again: success raises LoadSucceeded, else LoadFailed.
	/// </summary>
	protected void NotifyUpdate(bool success)
	{
		EventHandler handler = success ? LoadSucceeded : LoadFailed;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}

	protected void ClearError()
	{
		m_isError = false;
		m_errorType = ErrorType.NONE;
		m_errorMessage = null;
	}

	protected void Unloaded()
	{
		m_isLoaded = false;
		ClearError();
	}
}
