/*
 * Holds the settings for one difficulty level and derives the tap-lyric spacing from them in
 * Awake.
 */
using UnityEngine;

public class DifficultyLevelConfig : MonoBehaviour, IModel {
    public DifficultyLevel level;
    public bool cueCardHintHalo;
    public AudienceLevel audienceLevel;
	public float percentTapLyrics;
	public bool selectTapLyricsByTime;
	public float lyricsPerMinute;

	public bool HintHalos {
		get {
			return cueCardHintHalo;
		}
	}
	
    public AudienceLevel AudienceLevel {
        get {
            return audienceLevel;
        }
    }

	public int TapLyricFrequency {
		get;
		private set;
	}

	public bool SelectTapLyricsByTime {
		get {
			return selectTapLyricsByTime;
		}
	}

	public int TapLyricPeriod {
		get;
		private set;
	}

	public int levelAsInt {
		get {
			switch (level) {
			case DifficultyLevel.Easy:
				return 0;
			case DifficultyLevel.Medium:
				return 1;
			case DifficultyLevel.Hard:
				return 2;
			case DifficultyLevel.Expert:
				return 3;
			default:
				return 0;
			}
		}
	}

	private void Awake() {
		// Truncates the result: 0.25 gives every 4th lyric, and 0.3 gives 3.
		TapLyricFrequency = (int)(1.0f / percentTapLyrics);
		// Milliseconds between tap lyrics; for example, 20 per minute gives 3000.
		TapLyricPeriod = Mathf.RoundToInt(60000.0f / lyricsPerMinute);
	}
}
