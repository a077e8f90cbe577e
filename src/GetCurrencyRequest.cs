/// <summary>
/// Request exposing a single integer quantity, Qty.
/// </summary>
public interface GetCurrencyRequest
{
	int Qty { get; }
}
