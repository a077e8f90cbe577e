/// <summary>
/// Error categories, with NONE at ordinal 0 through MARKET_NOT_SETUP at 6.
/// </summary>
public enum ErrorType
{
    NONE,
    NETWORK,
    INVALID_RESPONSE,
    RESPONSE_ERROR_MESSAGE,
    TIMEOUT,
    FAIL,
    MARKET_NOT_SETUP
}
