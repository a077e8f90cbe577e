/*
 * Charts screen for a single song. It shows the song's title and artist, its album thumbnail and
 * one difficulty presenter per array slot, with slot i bound to the song's difficulty level i. The
 * model comes from the service locator rather than from this object.
 */
using UnityEngine;

public class LL2ViewChartsPresenter : SongMgmtScreenPresenter<ViewChartsModel, DifficultySelectionView> 
{
	const string LS_TITLE = "HSDTitle";
	
	public LL2PlayerInfoPresenter m_playerInfoBar;
	public LL2ViewChartsDifficultyLevelPresenter[] m_difficultyLevels;

	public override Place Place { get { return ViewChartsScreen.PLACE; } }
	
	public override ViewChartsModel Model
	{
		get
		{
			return ServiceLocator.Get.GetService<ViewChartsModel>();
		}
	}
	
	protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_VIEW_CHARTS; } }
	
	/// <summary>
	/// Only resets each difficulty presenter; binding happens when the screen is shown.
	/// </summary>
	protected override void ScreenBind() 
	{
		for ( int i = 0; i < m_difficultyLevels.Length; ++i)
		{
			LL2ViewChartsDifficultyLevelPresenter diffLevelPresenter = m_difficultyLevels[i];
			diffLevelPresenter.Reset();
		}
	
	}

	protected override void ScreenUnbind() 
	{
		m_playerInfoBar.Unbind();
		
		m_view.AlbumThumbnail.Presenter.Unbind();
		
		foreach ( LL2ViewChartsDifficultyLevelPresenter d in m_difficultyLevels)
		{
			d.Unbind();
		}
	}

	protected override void ScreenGoSetup() 
	{
		LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		playerInfoModel.ScreenTitle = LStr.Get( LS_TITLE);
		m_playerInfoBar.GoWith( playerInfoModel);
		
		SongModel song = Model.Song;
		m_view.TitleLabel.Text = song.Title;
		m_view.AlbumAndTimeLabel.Text = song.Artist;

		// The array length sets how many levels are requested, and each presenter is reset before
		// its model is replaced and bound. ScreenGoLoaded repeats this loop after the thumbnail is
		// filled.
		for ( int i = 0; i < m_difficultyLevels.Length; ++i)
		{
			LL2ViewChartsDifficultyLevelPresenter diffLevelPresenter = m_difficultyLevels[i];
			diffLevelPresenter.Reset();
			diffLevelPresenter.Model = song.GetDifficultyLevel(i);
			diffLevelPresenter.Bind();
			diffLevelPresenter.Go();
		}
	}
	
	protected override void ScreenGoLoaded() 
	{
		SongModel song = Model.Song;

		SongThumbnailPresenter presenter = m_view.AlbumThumbnail.Presenter as SongThumbnailPresenter;
		presenter.GoWith(song);

		for ( int i = 0; i < m_difficultyLevels.Length; ++i)
		{
			LL2ViewChartsDifficultyLevelPresenter diffLevelPresenter = m_difficultyLevels[i];
			diffLevelPresenter.Reset();
			diffLevelPresenter.Model = song.GetDifficultyLevel(i);
			diffLevelPresenter.Bind();
			diffLevelPresenter.Go();
		}
	}
	
	/// <summary>
	/// Formats seconds as minutes and seconds, each at least two digits: 125 gives "02:05".
	/// </summary>
	private string ToLengthStr(int secs)
	{
		int minutes = Mathf.FloorToInt( secs / 60);
		int seconds = secs % 60;
		
		return S2D( minutes) + ":" + S2D( seconds);
	}
	
	/// <summary>
	/// Pads values below 10 with a leading zero; 5 gives "05".
	/// </summary>
	private string S2D( int i)
	{
		if ( i < 10)
		{
			return "0" + i;
		}
		return i.ToString();
	}

	protected override bool DisplaysLogo { get { return false; } }
}
