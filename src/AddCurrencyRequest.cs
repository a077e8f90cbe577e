/// <summary>
/// Request contract exposing a read-only currency quantity to add.
/// </summary>
public interface AddCurrencyRequest
{
	int Qty {get;}
}
