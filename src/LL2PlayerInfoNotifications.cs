/// <summary>
/// Player info load outcomes, with success at ordinal 0 and failure at 1.
/// </summary>
public enum LL2PlayerInfoNotifications
{
    LOAD_SUCCESS,
    LOAD_FAIL
}
