/// <summary>
/// Item store load outcomes, with success at ordinal 0 and failure at 1.
/// </summary>
public enum ItemStoreNotifications {
        LOAD_SUCCESS,
        LOAD_FAIL
}
