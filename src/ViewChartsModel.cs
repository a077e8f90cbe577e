using UnityEngine;

/// <summary>
///  A Model for describing a song to view its charts.
/// </summary>
public class ViewChartsModel : MonoBehaviour, Model
{
    /// <summary>
    /// Song whose charts are shown; read by difficulty entries when opening a leaderboard.
    /// </summary>
    public SongModel Song { get;  set; }
    
    public DifficultyLevelModel DifficultyLevel { get;  set; }
}
