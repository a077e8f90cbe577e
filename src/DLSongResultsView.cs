/*
 * Holds the results screen's labels, buttons, background, album thumbnail and star placements,
 * exposes their managed UI objects, and deletes the placements on release.
 */
using UnityEngine;

public class DLSongResultsView : SongMgmtScreenViewBase, SongStarsView, View
{	
	// Title & Subtitle
  	public LLLabelPlacement m_titleLabel;
  	public LLLabelPlacement m_artistAndDifficultyLabel;
	
	// Results
    public LLLabelPlacement m_scoreLabel;
	
	// Album Thumbnail
	public ClippableMeshView m_albumThumbnail;
	
	// Bottom Banner
	public LLButtonPlacement m_buySongButton;
	public LLButtonPlacement m_buyPackButton;
	public LLButtonPlacement m_retryButton;
	public LLButtonPlacement m_viewChartsButton;
	
	// Background
	public LLSpritePlacement m_bkg;

	public GoldStarViewPlacement[] m_stars;
	
	public PackedSprite Bkg
	{
		get {return m_bkg.ManagedObject;}
	}

	/// <summary>
	/// Shows the first n stars and hides the rest: with three stars and n = 2, indices 0 and 1 show
	/// and index 2 hides. An n at or above the length shows all stars, and an n of 0 or less hides
	/// all of them.
	/// </summary>
	public void ShowStars(int n)
	{
		for (int i = 0; i < m_stars.Length; i++)
		{
			m_stars[i].ManagedObject.Hide(i >= n);
		}
	}
	
	public virtual SpriteText ScoreLabel
	{
		get {return m_scoreLabel.ManagedObject;}
	}
	
	public UIButton BuySongButton
	{
		get {return m_buySongButton.ManagedObject;}
	}
	
	public UIButton BuyPackButton
	{
		get {return m_buyPackButton.ManagedObject;}
	}
	
	public UIButton ViewChartsButton
	{
		get {return m_viewChartsButton.ManagedObject;}
	}
	
	public UIButton RetryButton
	{
		get {return m_retryButton.ManagedObject;}
	}
	
	public ClippableMeshView AlbumThumbnail
	{
		get {return m_albumThumbnail;}
	}
	
	public virtual SpriteText TitleLabel
	{
		get {return m_titleLabel.ManagedObject;}
	}

	public virtual SpriteText ArtistAndDifficultyLabel
	{
		get {return m_artistAndDifficultyLabel.ManagedObject;}
	}
	
	/// <summary>
	/// The base release runs first, then each label, button, background and star placement is
	/// deleted.
	/// </summary>
	public override void Release ()
	{
		base.Release();
		m_titleLabel.Delete();
		m_artistAndDifficultyLabel.Delete();
		m_scoreLabel.Delete();
		m_buySongButton.Delete();
		m_buyPackButton.Delete();
		m_retryButton.Delete();
		m_viewChartsButton.Delete();
		m_bkg.Delete();
		foreach(GoldStarViewPlacement s in m_stars)
		{
			s.Delete();
		}
	}
}
