/// <summary>
/// Purchase outcomes: PURCHASED, CANCELED or REFUNDED, at ordinals 0 to 2.
/// </summary>
public enum PurchaseState {
        PURCHASED,
        CANCELED,
        REFUNDED
}
