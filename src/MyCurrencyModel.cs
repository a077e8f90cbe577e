/// <summary>
/// Player currency model covering quantity updates, tracking and acknowledgement of unacknowledged
/// awards, and starting or stopping polling.
/// </summary>
public interface MyCurrencyModel : CoLoadableModel
{
    int Qty { get; }
    void AddQty(int qty);
    void UpdateQty(int newQty, bool notify);
    int UnackedAwardQty { get; set; }
    bool IsFirstRunAward { get; }
    void AckAward();
    void StartPolling(bool immediate);
    void StopPolling();
}
