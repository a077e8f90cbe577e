/// <summary>
/// Instances represent the result of a dance attempt.
/// </summary>
public class DLResult {
	/// <summary>
	/// ResultType is derived from the adjusted value on every read, so UpdateResult also changes
	/// the reported type; the real value is only stored and reported.
	/// </summary>
	private float m_adjustedPctOff;
	private float m_realPctOff;
	
	public DLResult(float realPctOff, float adjustedPctOff) {
		m_realPctOff = realPctOff;
		m_adjustedPctOff = adjustedPctOff;
	}
	
	public DLResultType ResultType {
		get { return DLGesturePresenterUtil.GestureResultFor(AdjustedPctOff); }
	}

	public void UpdateResult(float real, float adjusted) {
		m_realPctOff = real;
		m_adjustedPctOff = adjusted;
	}

	public float RealPctOff {
		get { return m_realPctOff; }
	}
	
	public float AdjustedPctOff {
		get { return m_adjustedPctOff; }
	}

	public override string ToString() {
		return this.GetType() + "[realPctOff=" + RealPctOff + ", adjPctOff=" + AdjustedPctOff + 
				", resType=" + ResultType + "]";
	}
}
