/// <summary>
/// Item purchase flow, listed in the order a purchase goes through: confirm, verify, fetch download
/// urls, complete.
/// </summary>
public enum ItemPurchaseNotifications
{
    PURCHASE_CONFIRMATION_REQUEST,
    PURCHASE_CONFIRMATION_CONFIRMED,
    PURCHASE_VERIFICATION_REQUEST,
    PURCHASE_VERIFICATION_SUCCESS,
    PURCHASE_VERIFICATION_FAILURE,
    PURCHASE_DOWNLOAD_URLS_REQUEST,
    PURCHASE_DOWNLOAD_URLS_SUCCESS,
    PURCHASE_DOWNLOAD_URLS_FAILURE,
    PURCHASE_COMPLETE_CONFIRMATION_REQUEST,//Not in use, we do not provide the user with a download complete item screen.
    PURCHASE_COMPLETE_CONFIRMATION_CONFIRMED,//Not in use, we do not provide the user with a download complete item screen.
    /// <summary>
    /// Raised when the balance cannot cover the item.
    /// </summary>
    PURCHASE_UNABLE_BALANCE
}
