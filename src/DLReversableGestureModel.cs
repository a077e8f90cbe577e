/// <summary>
/// Gesture model whose IsInReverse flag callers can both read and set.
/// </summary>
public interface DLReversableGestureModel : DLGestureModel
{
	bool IsInReverse{get;set;}
}
