/// <summary>
/// Holds a recipient string and the performance data sent to it, written as a JSON object with
/// Recipient and Data properties; ToString shows only the recipient.
/// </summary>
public class Challenge : Model, JsonWriteable {
    public Challenge() {}

    public Challenge (string recipient, PerformanceData data) {
        Recipient = recipient;
        Data = data;
    }

    public string Recipient { get; set; }
    public PerformanceData Data { get; set; }

    public void WriteJson(LitJson.JsonWriter w) {
        w.WriteObjectStart();
        JsonUtil.WriteProp( "Recipient", Recipient, w );
        JsonUtil.WriteProp( "Data", Data, w );
        w.WriteObjectEnd();
    }

    public override string ToString () {
        return "Challenge[recipient=" + Recipient + "]";
    }
}
