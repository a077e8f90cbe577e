/*
 * Runs the song results screen. Setup saves the just-played result to the song library, shows
 * title, artist, score and stars, and hides the four regional rank boxes; once the results model
 * loads, the score is redrawn and the rank boxes are filled. Buttons retry the song, open the
 * song's purchase link, go to the store or open this song's leaderboard. Load failures branch on
 * network error and missing player handle, and a restored connection reloads the model if it has
 * not loaded.
 */
using UnityEngine;
using System;

public class DLSongResultsPresenter : SongMgmtScreenPresenter<SongResultsModel,DLSongResultsView>
{
	private static string LS_SCORE_NEW_PERSONAL_BEST = "ReportNewPersonalBestTitle";
	private static string LS_SCORE_STD_FORMAT = "ReportScoreFormat";	
	
	public SongThumbnailPresenter m_songThumbnailPresenter;
	
	public SongStarsPresenter m_starsPresenter;
	
	public RegionRankButtonPresenter m_rankGlobalButtonPresenter;
	public RegionRankButtonPresenter m_rankCountryButtonPresenter;
	public RegionRankButtonPresenter m_rankUSStateOrNonUSCityButtonPresenter;
	public RegionRankButtonPresenter m_rankUSCityButtonPresenter;	
	
	/// <summary>
	/// Set by SaveResult during setup and read again on load, so the result is saved once while
	/// both score texts use the same flag.
	/// </summary>
	private bool m_IsLastScoreSubmissionNewPersonalBest;
	
	public override Place Place 
	{
		get {return SongResultsScreen.PLACE;}
	}
	
	public override SongResultsModel Model
	{
		get {return ServiceLocator.Get.GetService<SongResultsModel>();}
	}
	
	public override void Reset()
	{
		base.Reset();
		m_starsPresenter.Reset();
	}
	
	protected override int ScreenPanelIndex
	{
		get {return ScreenMenuManager.PANEL_SONG_RESULTS;}
	}

	protected override void ScreenBind()
	{		
		m_view.RetryButton.SetValueChangedDelegate(OnRetryClicked);
		m_view.BuySongButton.SetValueChangedDelegate(OnBuySong);
		m_view.BuyPackButton.SetValueChangedDelegate(OnBuyPack);
		m_view.ViewChartsButton.SetValueChangedDelegate(OnViewCharts);
		
		m_starsPresenter.Bind();
		
		// Paired with the removal in ScreenUnbind; the handler reloads only while the model is not
		// yet loaded.
		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded += new EventHandler(OnConnectionRestored);
	}
	
	protected override void ScreenGoSetup()
	{	
		SongModel song = this.Model.Song;
		
		m_view.Bkg.Hide(false);
		
		// SongThumbnailPresenter
		m_songThumbnailPresenter.Reset();
		m_songThumbnailPresenter.Model = this.Model.Song;
		m_songThumbnailPresenter.Bind();
		m_songThumbnailPresenter.Go();
		
		// ScreenTitle & SubTitle
		m_view.TitleLabel.Text = song.Title;
		m_view.ArtistAndDifficultyLabel.Text = song.Artist;
		
		// Results
		m_IsLastScoreSubmissionNewPersonalBest = ServiceLocator.Get.GetService<SongLibraryModel>().SaveResult(this.Model.GamePlayModel);
		m_view.ScoreLabel.Text = FormatScore(this.Model.Score.Points, m_IsLastScoreSubmissionNewPersonalBest);
		m_starsPresenter.DisplayStars(this.Model.GamePlayModel.Score);
		
		// The rank boxes stay hidden until ScreenGoLoaded fills them from the loaded model.
		HideRegionRankBoxes(true);
		
		m_view.RetryButton.Text = "Retry" ;
		m_view.BuySongButton.Text = "Buy Song";
		m_view.BuyPackButton.Text = "Buy Pack";
		m_view.ViewChartsButton.Text = "High Scores";		
	}
	
	/// <summary>
	/// A new best reads as the localized title, " - " and the score, e.g. "&lt;title&gt; - 1500";
	/// otherwise the first "%@" in the localized format is replaced by the score.
	/// </summary>
	private string FormatScore(int score, bool newPersonalBest)
	{
		if (newPersonalBest)
		{
			return LStr.Get(LS_SCORE_NEW_PERSONAL_BEST) + " - " + score;
		}		
		return TWUtils.ReplaceFirst(LStr.Get(LS_SCORE_STD_FORMAT),"%@",score.ToString());
	}
	
	/// <summary>
	/// After loading, the thumbnail presenter runs again and the rank boxes are shown.
	/// </summary>
	protected override void ScreenGoLoaded()
	{
		m_view.ScoreLabel.Text = FormatScore(this.Model.Score.Points, m_IsLastScoreSubmissionNewPersonalBest);		
		m_songThumbnailPresenter.Go();				
		DisplayRegionRankBoxes();
	}
	
	protected override void ScreenUnbind()
	{
		m_view.RetryButton.SetValueChangedDelegate(null);
		m_view.BuySongButton.SetValueChangedDelegate(null);
		m_view.BuyPackButton.SetValueChangedDelegate(null);
		m_view.ViewChartsButton.SetValueChangedDelegate(null);
         
		m_songThumbnailPresenter.Unbind();
		
		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded -= new EventHandler(OnConnectionRestored);
	}
	
	protected override void OnModelLoadFail(object sender, EventArgs args)
	{
		DisplayLoadingCircle(false);
		
		// Network errors are checked first, a missing player handle next, and anything else falls
		// to the base handler.
		if (this.Model.ErrorType == ErrorType.NETWORK)
		{
			OnModelLoadFailNetwork();
		}
		else if (this.Model.PlayerNeedsHandle)	
		{
			GoToPlace(HandleSelectionScreen.PLACE);
		}
		else
		{
			base.OnModelLoadFail(sender,args);
		}
	}
	
	private void DisplayRegionRankBoxes()
	{
		HideRegionRankBoxes(false);
		
		TWLocationInfo locInfo = this.Model.CurrentLocationModel.LocationInfo;
		
		PresentRank(m_rankGlobalButtonPresenter, this.Model.RankForRegion(RegionType.GLOBAL));
		PresentRank(m_rankCountryButtonPresenter, this.Model.RankForRegion(RegionType.COUNTRY));
		
		// A location with a state is treated as US: the third box shows the REGION rank and the
		// fourth the city. Otherwise the third box shows the city and the fourth is hidden.
		bool isUS = locInfo != null && locInfo.HasState();
		
		if (isUS) 
		{
			PresentRank(m_rankUSStateOrNonUSCityButtonPresenter, this.Model.RankForRegion(RegionType.REGION));
			PresentRank(m_rankUSCityButtonPresenter, this.Model.RankForRegion(RegionType.CITY));
		}
		else
		{
			PresentRank(m_rankUSStateOrNonUSCityButtonPresenter, this.Model.RankForRegion(RegionType.CITY));
			m_rankUSCityButtonPresenter.Hide(true);
		}		
	}
	
	private void HideRegionRankBoxes(bool tf)
	{
		m_rankGlobalButtonPresenter.Hide(tf);
		m_rankCountryButtonPresenter.Hide(tf);
		m_rankUSStateOrNonUSCityButtonPresenter.Hide(tf);
		m_rankUSCityButtonPresenter.Hide(tf);
	}
	
	/// <summary>
	/// Reset, assign the model, Bind, then Go: the same sequence this screen uses for its other
	/// child presenters.
	/// </summary>
	private void PresentRank(RegionRankButtonPresenter p, RegionRankModel model)
	{
		p.Reset();
		p.Model = model;
		p.Bind();
		p.Go();
	}
		
	private void OnRetryClicked (IUIObject obj)
	{
		this.Model.RetrySong();
	}
	
	private void OnBuySong (IUIObject obj)
	{
		NotificationBus.Get.Dispatch(LLNotifications.OPEN_BROWSER,this.Model.Song.ArtistAmazonUrl);
	}
	
	private void OnBuyPack (IUIObject obj)
	{
		GoToPlace(StoreScreen.PLACE);
	}
	
	private void OnViewCharts (IUIObject obj)
	{
		ServiceLocator.Get.GetService<LeaderBoardModel>().Song = this.Model.Song;
		ServiceLocator.Get.GetService<LeaderBoardModel>().DifficultyLevel = new DifficultyLevelModel(0, false, 0, 0); // 0 = all difficulties
		GoToPlace(LeaderBoardScreen.PLACE);
	}
	
	private void OnConnectionRestored(object sender, EventArgs args)
	{
		// The IsLoaded check keeps a restored connection from reloading a model that has already
		// loaded.
		if (!this.Model.IsLoaded)
		{
			this.Model.Reload();
		}
	}
}
