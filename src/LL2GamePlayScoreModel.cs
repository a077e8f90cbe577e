/*
 * Holds a song's score as settable points and star counts.
 */
using UnityEngine;

public class LL2GamePlayScoreModel : SongStarsModel, ScoreModel 
{
	public int Points
	{
		get;
		set;
	}
	
	public int Stars
	{
		get;
		set;
	}
}
