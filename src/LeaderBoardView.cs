/*
 * Leaderboard screen view that exposes the song, artist and difficulty label and the empty list
 * label. Release runs the base release and then deletes both label placements.
 */
using UnityEngine;

public class LeaderBoardView : SongMgmtScreenViewBase
{		
	public LLLabelPlacement m_songArtistDifficultyLevelLabel;
	public LLLabelPlacement m_emptyListLabel;
	
	public LeaderBoardView()
	{
	}
	
	public SpriteText EmptyListLabel
	{
		get 
		{
			return m_emptyListLabel.ManagedObject;
		}
	}
	
	public SpriteText SongArtistDifficultyLevelLabel
	{
		get 
		{
			return m_songArtistDifficultyLevelLabel.ManagedObject;
		}
	}
	
	public override void Release()
	{
		base.Release();
		m_songArtistDifficultyLevelLabel.Delete();
		m_emptyListLabel.Delete();
	}
}
