/*
 * Stores one song's scores in a properties file, with keys such as "l_2.hs" and "l_2.st" holding
 * the high score and stars for level 2; missing keys read as 0.
 */
using UnityEngine;
using System.IO;
using Wordfall;

public class FSSongScores : PropertiesFile
{
	public FSSongScores( FileInfo f )
	{
		File = f;
	}

	/// <summary>
	/// Sums stars for levels 0 to 4.
	/// </summary>
	public int TotalStars{
		get{
			int total = 0;
			for( int i=0; i < 5; i++ ){
				total += GetStarsForLevel( i );
			}
			return total;
		}
	}
	
	public DifficultyLevelModel GetDifficultyLevel( int level ){
		return new DifficultyLevelModel( level, IsLevelUnlocked( level ), GetHighScoreForLevel( level ), GetStarsForLevel( level ) );
	}
	
	public int GetHighScoreForLevel( int level ){
		return GetInt( HighScorePropName(level), 0 );
	}
	
	public int GetStarsForLevel( int level ){ 
		return GetInt( StarsPropName(level), 0 );
	}
	
	public void SetHighScoreForLevel( int level, int score ){
		SetInt( HighScorePropName(level), score );
	}
	
	public void SetStarsForLevel( int level, int stars ){ 
		// Stars are clamped to 0..5, so 7 is stored as 5.
		SetInt( StarsPropName(level), Mathf.Clamp( stars, 0, 5 ) );
	}
			
	private string StarsPropName( int level ){
		return LevelPropName( level, "st" );
	}

	private string HighScorePropName( int level ){
		return LevelPropName( level, "hs" );
	}

	private string LevelPropName( int level, string pname ){
		return "l_" + level + "." + pname;
	}

	/// <summary>
	/// Levels 0 and 1, and any negative level, are always open; level 3 opens once level 2 has at
	/// least 3 stars.
	/// </summary>
	private bool IsLevelUnlocked( int level ){
		if( level <= 1 ){
			return true;
		}
		return GetStarsForLevel( level - 1 ) >= 3;
	}
}
