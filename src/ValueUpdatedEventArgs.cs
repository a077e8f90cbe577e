using System;

/// <summary>
/// A changed value: how much it changed and what it was before.
/// </summary>
public class ValueUpdatedEventArgs<T> : EventArgs
{
	private T m_deltaVal;
	private T m_beforeVal;

	public ValueUpdatedEventArgs(T delta, T before)
	{
		m_deltaVal = delta;
		m_beforeVal = before;
	}

	public T DeltaVal
	{
		get { return m_deltaVal; }
	}

	public T BeforeVal
	{
		get { return m_beforeVal; }
	}
}
