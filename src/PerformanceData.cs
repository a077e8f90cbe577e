/*
 * Holds one recorded performance: who played, the song and level, the final score and stars, and a
 * list of samples that GetSample scans in ascending time order. WriteJson writes all of these as
 * one JSON object, including every sample.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container for recorded player performance data
/// </summary>
public class PerformanceData : JsonWriteable
{
    private List<PerformanceSample> samples;

    public PerformanceData()
    {
        samples = new List<PerformanceSample>();
    }


    #region JsonWriteable implementation

    public void WriteJson(LitJson.JsonWriter w)
    {
        w.WriteObjectStart();
        JsonUtil.WriteProp("Name", Name, w);
        JsonUtil.WriteProp("Avatar", Avatar, w);
        JsonUtil.WriteProp("SongId", SongId, w);
        JsonUtil.WriteProp("Level", Level, w);
        JsonUtil.WriteProp("Score", Score, w);
        JsonUtil.WriteProp("Stars", Stars, w);
        JsonUtil.WriteProp("Samples", Samples, w);
        w.WriteObjectEnd();
    }
    
    #endregion

    #region Methods

    public string Name { get; set; }
    public AvatarConfig Avatar { get; set; }
    public int SongId { get; set; }
    public DifficultyLevel Level { get; set; }
    public int Score { get; set; }
    public int Stars { get; set; }

    public PerformanceSample[] Samples
    {
        // Both accessors copy, so editing the returned array or the assigned one does not change
        // the stored list.
        get { return samples.ToArray(); }
        set { samples = new List<PerformanceSample>(value); }
    }

    public PerformanceSample GetSample(int time)
    {
        var sample = new PerformanceSample();
        
        var i = 0;
        // The pre-increment starts the scan at index 1 and returns the last sample whose Time is
        // below the query. Times [0, 1000, 2000] queried at 1500 return the 1000 sample. A query
        // of 500 returns a default sample with all fields zero.
        while (i < samples.Count - 1 && samples[++i].Time < time)
        {
            sample = samples[i];
        }

        return sample;
    }

    public void AddSample(int time, int score, int stars, float legendPower)
    {
        AddSample(new PerformanceSample(time, score, stars, legendPower));
    }

    public void AddSample(PerformanceSample sample)
    {
        samples.Add(sample);
    }

    public override string ToString()
    {
        return string.Format("[PerformanceData: Name={0}, Avatar={1}, SongId={2}, Level={3}, Score={4}, Stars={5}, Samples[{6}]]", Name, Avatar, SongId, Level, Score, Stars, Samples.Length);
    }

    #endregion
}
