/// <summary>
/// Struct representing a performance sample
/// </summary>
public struct PerformanceSample : JsonWriteable
{
    /// <summary>
    /// Song time from the song model's PlayerTime, the clock GetSample compares against.
    /// </summary>
    public int Time;
    public int Score;
    public int Stars;
    public double LegendPower;

    public PerformanceSample(int time, int score, int stars, float legendPower)
    {
        Time = time;
        Score = score;
        Stars = stars;
        // The float argument is widened into the double field.
        LegendPower = legendPower;
    }

    /// <summary>
    /// The keys match the field names, which LitJson's JsonMapper uses when it maps JSON back into
    /// fields.
    /// </summary>
    public void WriteJson(LitJson.JsonWriter w)
    {
        w.WriteObjectStart();
        JsonUtil.WriteProp("Time", Time, w);
        JsonUtil.WriteProp("Score", Score, w);
        JsonUtil.WriteProp("Stars", Stars, w);
        JsonUtil.WriteProp("LegendPower", LegendPower, w);
        w.WriteObjectEnd();
    }

    public override string ToString()
    {
        return string.Format("[PerformanceSample: Time={0} Score={1} Stars={2} LegendPower={3}]", Time, Score, Stars, LegendPower);
    }
}
