/// <summary>
/// Generic currency service issuing typed requests that fetch or add a quantity for a user UUID.
/// </summary>
public interface CurrencyService<GetRequestType, AddRequestType> 
	where GetRequestType: ServiceRequest, GetCurrencyRequest
	where AddRequestType: ServiceRequest, AddCurrencyRequest
{
	GetRequestType RequestMyQty (string uuid);
	AddRequestType AddQty (string uuid, int qty);
}
