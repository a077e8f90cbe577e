/*
 * Keeps the score for a song. Lyric card hits are graded by accuracy into a quality that sets
 * their points and legend-power charge. Consecutive lyric hits grow a streak that picks a point
 * multiplier, while beat hits and misses add or subtract a fixed amount. Legend power charges from
 * a queue in small per-frame steps, activates on a device shake once full, doubles points while
 * active and drains over time; a lyric miss clears the streak and all charge. Stars compare points
 * with thresholds derived from the song's lyric count and difficulty, cached per level. Inspector
 * values are copied into lookup dictionaries in Awake, so later changes to those fields do not
 * affect scoring.
 */
using System.Collections.Generic;
using UnityEngine;

public class LL2ScoreModel : MonoBehaviour, IModel
{
	private const int StreakLength = 25;
	private const int Streak1Start = 1;
	private const int Streak2Start = 26;
	private const int Streak3Start = 51;
	private const int Streak4Start = 76;
	
	/// <summary>
	/// Fractions of the estimated maximum score needed for one through five stars.
	/// </summary>
	private static float[] STAR_THRESHOLD_PCTS_OF_LOW_MAX = { 0.08f, 0.18f, 0.30f, 0.66f, 1.0f };
	
	// point conversion
	public float pointsToSilverStarsRatio;

	public UIProgressBar m_legendPowerBar;
	
	// hit evaluation
	public float accuracyForFairHit;
	public float accuracyForGoodHit;
	public float accuracyForGreatHit;
	public float accuracyForPerfectHit;
	
	// hit point values
	public int pointsForFairHit;
	public int pointsForGoodHit;
	public int pointsForGreatHit;
	public int pointsForPerfectHit;
	
	// hit legend power (charge) values
	public float legendPowerForFairHit;
	public float legendPowerForGoodHit;
	public float legendPowerForGreatHit;
	public float legendPowerForPerfectHit;
	
	// legend power values
	public float legendPowerBaseDuration;
	public int legendPowerHitsForExtension;
	public float legendPowerExtensionLength;
	
	// multipliers - consecutive hits
	public int lyricStreakFor2XMultiplier;
	public int lyricStreakFor4XMultiplier;
	public int lyricStreakFor6XMultiplier;
	
	// timing threshold for hits
	public float thresholdSecondsForBeatEarlyHit;
	public float thresholdSecondsForBeatLateHit;
	public int pointsForBeatHit;
	
	public LegendPowerEffect legendPowerEffectPrefab;
	public Vector3 legendPowerEffectOffset;
	
	public LightTrussView lightTruss;
	
	public float activateLegendPowerShakeMagnitude;
	
	public bool noResetOnMiss;
	
	/// <summary>
	/// Built once in Awake from the Inspector fields above.
	/// </summary>
	private Dictionary<HitQuality, float> accuracyThresholds;
	private Dictionary<HitQuality, int> hitPoints;
	private Dictionary<HitQuality, float> hitLegendPower;
	private Dictionary<MultiplierValue, int> multiplierValues;
	private Dictionary<MultiplierValue, int> multiplierStreakLengths;
	private Dictionary<MultiplierValue, int> multiplierStreakLengthsWithLegendPower;
	
	private int hitCount;
	
	private bool _legendPowerActive;
	/// <summary>
	/// Charge earned by hits but not yet moved into the bar; Update drains it gradually.
	/// </summary>
	private float legendPowerQueued;
	private float legendPowerEndTime;
	
	private bool isPaused;
	
	private GameModel _gameModel;
	private GameModel GameModel
	{
		get
		{
			// Caches the instance on first use; it depends on GameModel having already registered
			// itself with GameModelService.
			return _gameModel != null ? _gameModel : _gameModel = ServiceManager.GetService<GameModelService>().GameModel;
		}
	}
	
	private int PlayerTime
	{
		get { return GameModel.SongModel.PlayerTime; }
	}
	
	private DifficultyLevelConfig DifficultyLevel
	{
		get { return GameModel.DifficultyLevel; }
	}
	
	private int HitsPossible
	{
		// The number of lyrics scaled by the level's tap fraction, rounded down. For example, 40
		// lyrics at 0.5 gives 20.
		get { return Mathf.FloorToInt(GameModel.SongModel.Song.Lyrics.Length * DifficultyLevel.percentTapLyrics); }
	}
	
	public int Points
	{
		get;
		private set;
	}
	
	public int Stars
	{
		get { return GetStarsForDifficultyAndScore(DifficultyLevel.levelAsInt, Points); }
	}
	
	public int PointsWithBonuses
	{
		get 
		{ 
			// The bonus is a fraction of Points. For example, 1000 points with a 0.15 bonus gives
			// 1000 + 150 = 1150.
			return Points + Mathf.RoundToInt(Points * TotalScoreItemsBonus); 
		}
	}
	
	public int SilverStars
	{
		get
		{
			// A credit boost adds a tenth of its value to the ratio. For example, 1150 points with
			// ratio 0.1 and boost 5 gives 1150 × 0.6 = 690.
			return Mathf.RoundToInt(PointsWithBonuses * (pointsToSilverStarsRatio + ServiceLocator.Get.GetService<CreditBoostModel>().CreditBoost / 10f));
		}
	}
	
	public float HitPercent
	{
		// Hits counted against HitsPossible. For example, 15 hits out of 20 possible gives 0.75.
		get { return (float) hitCount / (float) HitsPossible; }
	}
	
	public float LegendPowerLevel
	{
		get;
		private set;
	}
	
	public bool LegendPowerActive
	{
		get { return _legendPowerActive; }
		set
		{
			_legendPowerActive = value;
			// The setter also turns the light truss's rock-out effect on or off, so every change
			// of state shows on stage.
			ShowLegendPowerEffects(value);
		}
	}
	
	public int LyricStreakLength
	{
		get;
		private set;
	}
	
	public MultiplierValue MultiplierWithLegendPower
	{
		get
		{
			MultiplierValue multiplier = MultiplierValue.None;
			
			// With legend power active, the thresholds shift down one step: X2 applies from any
			// streak above 0, X4 past the 2X threshold, and so on. The last key in enumeration
			// whose threshold the streak exceeds wins.
			if (LegendPowerActive)
			{
				foreach (MultiplierValue m in multiplierStreakLengthsWithLegendPower.Keys)
				{
					if (LyricStreakLength > multiplierStreakLengthsWithLegendPower[m])
					{
						multiplier = m;
					}
				}
			}
			else
			{
				foreach (MultiplierValue m in multiplierStreakLengths.Keys)
				{
					if (LyricStreakLength > multiplierStreakLengths[m])
					{
						multiplier = m;
					}
				}
			}
			
			return multiplier;
		}
	}
	
	public MultiplierValue Multiplier
	{
		get
		{
			MultiplierValue multiplier = MultiplierValue.None;
			
			foreach (MultiplierValue m in multiplierStreakLengths.Keys)
			{
				// Strictly greater than the threshold. With lyricStreakFor2XMultiplier at 10, the
				// 11th consecutive lyric hit is the first scored at 2x, because ScoreLyricHit
				// increments the streak before scoring.
				if (LyricStreakLength > multiplierStreakLengths[m])
				{
					multiplier = m;
				}
			}
			
			return multiplier;
		}
	}
	
	public float BeatEarlyHitThreshold
	{
		// Converts seconds to milliseconds to match the song's millisecond player time; for
		// example, 0.15 becomes 150.
		get { return thresholdSecondsForBeatEarlyHit * 1000; }
	}
	
	public float BeatLateHitThreshold
	{
		get { return thresholdSecondsForBeatLateHit * 1000; }
	}
	
	// Point based score items bonus.  Applies bonus to all topline points in score computation.
	public float TotalScoreItemsBonus
	{
		get; set;
	}
	
	private bool ShakeDetected
	{
		// Compares the magnitude of the device acceleration vector with the configured shake
		// threshold.
		get { return Mathf.Abs(Input.acceleration.magnitude) > activateLegendPowerShakeMagnitude; }
	}
	
	private void Awake()
	{
		BuildDictionaries();
		
		legendPowerQueued = 0;

		isPaused = false;
	}
	
	public void Pause()
	{
		isPaused = true;
	}
	
	public void Resume()
	{
		isPaused = false;
	}
	
	private void Update()
	{
		// Update legend power mode.
		if (LegendPowerActive && LegendPowerLevel > 0)
		{
			// Drains 0.08 of a full bar per second while active, so a full bar lasts about 12.5
			// seconds without refill. isPaused stops only this drain; the refill step below still
			// runs.
			float tickPower = 0.08f;
			if(isPaused)
			{
				tickPower = 0;
			}
			LegendPowerLevel = Mathf.Max(0, LegendPowerLevel - tickPower * Time.deltaTime);
			if (LegendPowerLevel == 0)
			{
				LegendPowerActive = false;
			}
		}
		
		// Update legend power bar.
		if (ShakeDetected)
		{
			TryActivateLegendPower();
		}
		
		if (LegendPowerLevel < 1)
		{
			// Moves at most 0.01 per frame from the queue into the bar, so a queued 0.05 arrives
			// over five frames. While active, the full step leaves the queue but only an eighth of
			// it reaches the bar.
			float tickPower = legendPowerQueued;
			
			if (tickPower > 0.01f)
			{
				tickPower = 0.01f;
			}
			
			legendPowerQueued -= tickPower;
			
			if (LegendPowerActive)
			{
				tickPower /= 8;
			}
			
			LegendPowerLevel += tickPower;
			LegendPowerLevel = Mathf.Min(1.0f, LegendPowerLevel);
			
			// This block runs only while the bar is below 1, so the ready effect is spawned once,
			// on the frame the inactive bar first reaches 1.
			if (!LegendPowerActive && LegendPowerLevel >= 1)
			{
				LegendPowerEffect legendPowerEffect = (LegendPowerEffect) Instantiate(legendPowerEffectPrefab);
				legendPowerEffect.transform.parent = this.transform;
				legendPowerEffect.transform.localPosition = legendPowerEffectOffset;
			}
		}
		
		m_legendPowerBar.Value = LegendPowerLevel;
	}
	
	// Called when the player hits a single beat note.
	public void ScoreBeatHit()
	{
		int legendPowerMultiplier = 1;
		
		if (LegendPowerActive)
		{
			legendPowerMultiplier = 2;
		}
		
		// Beat hits use the streak multiplier built from lyric hits and are doubled while legend
		// power is active.
		Points += pointsForBeatHit * multiplierValues[Multiplier] * legendPowerMultiplier;
	}
	
	public void ScoreBeatMiss()
	{
		// Points never go below zero on a beat miss.
		Points -= pointsForBeatHit;
		Points = Mathf.Max(0, Points);
	}
	
	// Called when the player hits a card at a specific accuracy.
	public HitQuality ScoreLyricHit(CueCard card)
	{
		HitQuality quality = GetQualityForHit(card.Accuracy);
		
		// A lyric miss ends legend power and clears the streak, the bar and the queued charge;
		// hitCount is left unchanged.
		if (quality == HitQuality.Miss)
		{
			LegendPowerActive = false;
			LyricStreakLength = 0;

			LegendPowerLevel = 0;
			legendPowerQueued = 0;
		}
		else
		{
			hitCount++;
			LyricStreakLength++;
			// The streak is incremented first, so this hit already counts toward its own
			// multiplier.
			Points += hitPoints[quality] * multiplierValues[Multiplier] * (LegendPowerActive ? 2 : 1);
			
			legendPowerQueued += hitLegendPower[quality];
		}
		
		return quality;
	}
	
	public HitQuality GetQualityForHit(float hitAccuracy)
	{
		HitQuality quality = HitQuality.Miss;
		
		// Starts at Miss, and the last quality in enumeration whose threshold the accuracy meets
		// or exceeds is kept. An accuracy below the Fair threshold stays a Miss.
		foreach (HitQuality q in accuracyThresholds.Keys)
		{
			if (hitAccuracy >= accuracyThresholds[q])
			{
				quality = q;
			}
		}
		
		return quality;
	}

	private bool TryActivateLegendPower()
	{
		Debug.Log("Trying to activate legend power...");
		if(isPaused)
		{
			return false;
		}
		
		// Activation needs a full bar and legend power not already active; when isPaused is set,
		// the earlier return refuses it.
		if (!LegendPowerActive && LegendPowerLevel >= 1)
		{
			Debug.Log("Activating Legend Power!!");
			LegendPowerActive = true;
			
			// Clearing the queue discards charge earned before activation, so it does not refill
			// the bar during the active period.
			legendPowerQueued = 0;
		}
		else
		{
			Debug.Log(string.Format("Unable to activate legend power: {0}", 
							LegendPowerActive ? "Already Active" : string.Format("Not enough power ({0})", LegendPowerLevel)));
			return false;
		}
		
		return true;
	}
	
	private void ShowLegendPowerEffects(bool show)
	{
		lightTruss.RockOut = show;
	}
	
	private void BuildDictionaries()
	{
		accuracyThresholds = new Dictionary<HitQuality, float>(4);
		accuracyThresholds.Add(HitQuality.Fair, accuracyForFairHit);
		accuracyThresholds.Add(HitQuality.Good, accuracyForGoodHit);
		accuracyThresholds.Add(HitQuality.Great, accuracyForGreatHit);
		accuracyThresholds.Add(HitQuality.Perfect, accuracyForPerfectHit);
		
		hitPoints = new Dictionary<HitQuality, int>(4);
		hitPoints.Add(HitQuality.Fair, pointsForFairHit);
		hitPoints.Add(HitQuality.Good, pointsForGoodHit);
		hitPoints.Add(HitQuality.Great, pointsForGreatHit);
		hitPoints.Add(HitQuality.Perfect, pointsForPerfectHit);
		
		hitLegendPower = new Dictionary<HitQuality, float>(4);
		hitLegendPower.Add(HitQuality.Fair, legendPowerForFairHit);
		hitLegendPower.Add(HitQuality.Good, legendPowerForGoodHit);
		hitLegendPower.Add(HitQuality.Great, legendPowerForGreatHit);
		hitLegendPower.Add(HitQuality.Perfect, legendPowerForPerfectHit);
		
		multiplierValues = new Dictionary<MultiplierValue, int>();
		multiplierValues.Add(MultiplierValue.None, 1);
		multiplierValues.Add(MultiplierValue.X2, 2);
		multiplierValues.Add(MultiplierValue.X4, 4);
		multiplierValues.Add(MultiplierValue.X6, 6);
		
		multiplierStreakLengths = new Dictionary<MultiplierValue, int>();
		multiplierStreakLengths.Add(MultiplierValue.None, 0);
		multiplierStreakLengths.Add(MultiplierValue.X2, lyricStreakFor2XMultiplier);
		multiplierStreakLengths.Add(MultiplierValue.X4, lyricStreakFor4XMultiplier);
		multiplierStreakLengths.Add(MultiplierValue.X6, lyricStreakFor6XMultiplier);
		
		multiplierStreakLengthsWithLegendPower = new Dictionary<MultiplierValue, int>();
		// Legend-power thresholds reuse the normal streak lengths one tier higher, starting X2 at
		// a streak of zero.
		multiplierStreakLengthsWithLegendPower.Add(MultiplierValue.X2, 0);
		multiplierStreakLengthsWithLegendPower.Add(MultiplierValue.X4, lyricStreakFor2XMultiplier);
		multiplierStreakLengthsWithLegendPower.Add(MultiplierValue.X8, lyricStreakFor4XMultiplier);
		multiplierStreakLengthsWithLegendPower.Add(MultiplierValue.X12, lyricStreakFor6XMultiplier);
	}
	
	private Dictionary<int, int[]> m_starThresholdsByLevel = new Dictionary<int, int[]>();
	public int GetStarsForDifficultyAndScore(int level, int score)
	{
		int[] starThresholds = GetStarThresholdsForDifficulty(level);
		
		// Returns the index of the first threshold the score is below, or 5 if it meets every one.
		// For example, with thresholds 144, 324, 540, 1188 and 1800, a score of 600 gives 3.
		for (int i = 0; i < starThresholds.Length; ++i)
		{
			if (score < starThresholds[i])
			{
				return i;
			}
		}
				
		return 5;
	}
	
	private int[] GetStarThresholdsForDifficulty(int level)
	{
	    int[] thresholds = null;
		// Cached per level for the life of this component, so thresholds are computed from the
		// song loaded when the level is first asked for.
		if (!m_starThresholdsByLevel.TryGetValue(level, out thresholds))
		{
			thresholds = CalcStarThresholdsForDifficulty(level);
			m_starThresholdsByLevel[level] = thresholds;
		}
		
		return thresholds;
	}
	
	private int[] CalcStarThresholdsForDifficulty(int level)
	{
		int[] thresholds = new int[5];
		
		int numLyrics = GameModel.SongModel.Song.Lyrics.Length;
		
		// Level 0 scores as a multiplier of 1, level 1 as 2, and so on.
		int difficultyMultiplier = level + 1;
		
		// assume max score is if player got all perfects
		int maxScore = 0;
		int sectionMult = 1;
		
		for (int i = 0; i < numLyrics; ++i)
		{
			// Lyrics are weighted by position: the first ten count 1, the next ten 2, the next ten
			// 3, and all later ones 4.
			if (i < 10)
			{
				sectionMult = 1;
			}
			else if (i < 20)
			{
				sectionMult = 2;
			}
			else if (i < 30)
			{
				sectionMult = 3;
			}
			else
			{
				sectionMult = 4;
			}
			
			maxScore += sectionMult * difficultyMultiplier * 20;
			
			int phraseDurationMillis = 0;
			
			if (phraseDurationMillis > 800)
			{
				// 20 points max for perfect
				maxScore += (int)(20 * sectionMult * difficultyMultiplier * (phraseDurationMillis / 1000.0f));
			}
		}

		// calc thresholds as a pct of maxScore.
		for (int i = 0; i < 5; ++i)
		{
			// For example, 25 lyrics at level 1 give a maxScore of 10×40 + 10×80 + 5×120 = 1800.
			// The thresholds then come to roughly 144, 324, 540, 1188 and 1800, with the cast to
			// int truncating.
			thresholds[i] = (int)(STAR_THRESHOLD_PCTS_OF_LOW_MAX[i] * maxScore);
		}
		
		return thresholds;
	}
}
