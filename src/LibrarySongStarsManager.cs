/*
 * Works out how many stars (0 to 5) a score earns at a difficulty level. It estimates a maximum
 * score from the song's words and beats, then takes fixed fractions of that maximum as the five
 * thresholds. The thresholds for each level are computed once and cached in
 * m_starThresholdsByLevel, so later changes to the word or beat lists are not seen for a level
 * that is already cached.
 */
using System;
using System.Collections.Generic;

public class LibrarySongStarsManager
{
	public LibrarySongStarsManager(List<Word> words, List<Beat> beats)
	{
		m_words = words;
		m_beats = beats;
	}

	// 8%, 18%, 30%, 66%, 100%
	private static float[] STAR_THRESHOLD_PCTS_OF_LOW_MAX = new float[] { 0.08f, 0.18f, 0.30f, 0.66f, 1.00f };

	/// <summary>
	/// Returns the index of the first threshold the score is below, so thresholds
	/// {80,180,300,660,1000} give 2 stars for a score of 200; a score at or above every threshold
	/// gives 5.
	/// </summary>
	public int GetStarsForDifficultyAndScore(int level, int score)
	{
		int[] starThresholds = this.GetStarThresholdsForDifficulty(level);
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
		int[] starThresholds = null;
		if (!m_starThresholdsByLevel.TryGetValue(level, out starThresholds))
		{
			starThresholds = CalcStarThresholdsForDifficulty(level);
			m_starThresholdsByLevel[level] = starThresholds;
		}

		return starThresholds;
	}

	/// <summary>
	/// Each word adds 20*mult*(level+1), where mult steps from 1 to 4 every ten words; a word
	/// longer than 800 ms adds a bonus scaled by its length in seconds. For example, at level 0,
	/// word 12 with a duration of 1000 adds 40 plus 40.
	/// </summary>
	private int[] CalcStarThresholdsForDifficulty(int level)
	{
		int[] starThresholds = new int[5];

		int wordCount = m_words.Count;
		int multiplier = level + 1;

		int maxScore = 0;
		int mult = 1;
		for (int i = 0; i < wordCount; ++i)
		{
			if (i < 10)
			{
				mult = 1;
			}
			else if (i < 20)
			{
				mult = 2;
			}
			else if (i < 30)
			{
				mult = 3;
			}
			else
			{
				mult = 4;
			}

			maxScore += mult * multiplier * 20;

			int duration = m_words[i].duration;
			if (duration > 800)
			{
				maxScore += (int)(20 * mult * multiplier * (duration / 1000.0f));
			}
		}

		// Each beat is worth 13.5*(level+1), and the total is truncated to an int once, after
		// multiplying by the beat count.
		maxScore += (int)((15 * multiplier * 0.9f) * m_beats.Count);

		int numStars = 5;
		for (int i = 0; i < numStars; ++i)
		{
			starThresholds[i] = (int)(STAR_THRESHOLD_PCTS_OF_LOW_MAX[i] * maxScore);
		}

		return starThresholds;
	}

	private List<Word> m_words;
	private List<Beat> m_beats;
	private Dictionary<int, int[]> m_starThresholdsByLevel = new Dictionary<int, int[]>();
}
