/*
 * Presents the leaderboard for one song and difficulty. It defaults the region to global, labels
 * the song, artist and level, and on load shows either the score list or a no-scores message, then
 * drives the region tab bar. A tab click arrives as a LEADER_BOARD_SET_REGION notification. The
 * region is stored on the model, and if the model then reports itself not loaded, the list is
 * cleared, a loading spinner is shown and the model is reloaded.
 */
using System;
using UnityEngine;


public class LeaderBoardPresenter : SongMgmtScreenPresenter<LeaderBoardModel, LeaderBoardView>
{
	private static String LS_NO_SCORES = "LBNoScoresMessage";
	private const String LS_TITLE = "HSDTitle";
	
	public LeaderBoardListPresenter m_listPresenter;
	public RegionTabBarPresenter m_regionTabBarPresenter;
	
	public LeaderBoardPresenter()
	{
	}

	public override Place Place
	{
		get
		{
			return LeaderBoardScreen.PLACE;			
		}
	}
	
	public override LeaderBoardModel Model
	{
		get 
		{
			return ServiceLocator.Get.GetService<LeaderBoardModel>();
		}
	}
	
	protected override int ScreenPanelIndex
	{
		get
		{
			return ScreenMenuManager.PANEL_LEADER_BOARD;
		}
	}
		
	protected override void ScreenBind()
	{
		NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.LEADER_BOARD_SET_REGION, OnSetRegion);
	}
	
	protected override void ScreenGoSetup()
	{				
		if (Model.CurRegionType == null)
		{
			Model.CurRegionType = RegionType.GLOBAL;
		}
		
		LeaderBoardModel lbModel = Model;
		m_view.SongArtistDifficultyLevelLabel.Text = lbModel.Song.Title + " - " + lbModel.Song.Artist + " - " + lbModel.DifficultyLevel.LevelDisplayName;
		
		m_view.EmptyListLabel.Hide(true);
		m_regionTabBarPresenter.GoWith(Model);
	}
	
	protected override void ScreenGoLoaded()
	{				
		if (Model.NumItems > 0)
		{
			m_view.EmptyListLabel.Hide(true);	
		}
		else
		{
			m_view.EmptyListLabel.Hide(false);	
			m_view.EmptyListLabel.Text = LStr.Get(LS_NO_SCORES);
		}
		
		m_listPresenter.GoWith(Model);
		m_regionTabBarPresenter.GoWith(Model);
	}
			
	protected override void ScreenUnbind()
	{				
		NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.LEADER_BOARD_SET_REGION, OnSetRegion);
		m_listPresenter.Unbind();
		m_regionTabBarPresenter.Unbind();
	}
	
	private void OnSetRegion(Notification n)
	{
		String regionType = n.Body as String;
		Model.CurRegionType = regionType;
		
		// If the model still reports itself loaded after the region change, nothing more happens
		// here.
		if (!Model.IsLoaded)
		{		
			m_listPresenter.ClearItems();
			m_view.LoadingCircle.Hide(false);
			m_view.LoadingCircle.PlayAnim(0);
			Model.Load();
		}
	}
	
	/// <summary>
	/// On failure the empty label is shown without its text being set here, and the tabs are
	/// refreshed before the base failure handling runs.
	/// </summary>
	protected override void OnModelLoadFail(object sender, EventArgs args)
	{
		m_view.EmptyListLabel.Hide(false);
		m_regionTabBarPresenter.GoWith(Model);
		base.OnModelLoadFail(sender, args);
	}
	
	protected override bool DisplaysLogo
	{
		get
		{
			return false;	
		}	
	}
}
