/*
 * Score cell view holding the rank, name and score labels, a player image and two name colours,
 * which default to blue for the current player and black for everyone else.
 * AddClippableObjectsToCellBkg gives the three labels to the cell background's list button as
 * child labels and the image as its only clippable.
 */
using UnityEngine;

public class LeaderBoardScoreCellView : AbstractCellViewContent
{	
	public SpriteText m_rankLabel;
	public ClippableMeshView m_playerImage;
	public SpriteText m_playerNameLabel;
	public SpriteText m_scoreLabel;
	public Color m_playerNameColor = Color.blue;
	public Color m_nonPlayerNameColor = Color.black;
		
	public LeaderBoardScoreCellView()
	{		
	}
	
	public Color PlayerNameColor
	{
		get { return m_playerNameColor; }
	}
	
	public Color NonPlayerNameColor
	{
		get { return m_nonPlayerNameColor; }
	}
	
	public SpriteText RankLabel
	{
		get
		{
			return m_rankLabel;
		}
	}
	
	public ClippableMeshView PlayerImage
	{
		get
		{
			return m_playerImage;
		}
	}
	
	public SpriteText PlayerNameLabel
	{
		get
		{
			return m_playerNameLabel;
		}
	}
	
	public SpriteText ScoreLabel
	{
		get
		{
			return m_scoreLabel;
		}
	}
	
	protected override void AddClippableObjectsToCellBkg()
	{
		ContainerClippingUIListButton bkg = CellViewBkg.Button;
		bkg.ChildLabels = new SpriteText[] {m_playerNameLabel, m_rankLabel, m_scoreLabel};
		bkg.ChildClippables = new Clippable[] {m_playerImage};
	}
}
