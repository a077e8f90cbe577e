using UnityEngine;

public class LL2SongResultsPresenter : SongResultsPresenter
{

	private bool m_IsScoreSubmissionNewPersonalBest;

    #region LL2 - Modified view stuff


    private static string LS_SCORE_NEW_PERSONAL_BEST = "ReportNewPersonalBestTitle";
    private static string LS_SCORE_STD_FORMAT        = "ReportScoreFormat";
    
    /// <summary>
    /// Adds a Next button and repurposes the base Retry button as a song store link.
    /// </summary>
    protected override void ScreenBind()
    {
        ((LL2SongResultsView)m_view).NextButton.SetValueChangedDelegate(OnNextClicked);


        // The base bind runs before the Retry button is rebound, so the store handler below
        // replaces whatever the base set.
        base.ScreenBind();
        #region LL2 - Modified size of song Bkg panel    
            PackedSprite bkg = ((LL2SongResultsView)m_view).SongBkg;
            ((LL2SongResultsView)m_view).SongBkg.SetSize( bkg.width, 1.45f);    
        #endregion LL2 - Modified size of song Bkg panel
        m_view.RetryButton.SetValueChangedDelegate(OnSongStoreClick);
    }
    
    protected override void ScreenUnbind()
    {
        ((LL2SongResultsView)m_view).NextButton.SetValueChangedDelegate(null);
        base.ScreenUnbind();

        // Cleared after the base unbind so the store handler set in ScreenBind does not stay
        // attached.
        m_view.RetryButton.SetValueChangedDelegate(null);
    }

    void OnNextClicked(IUIObject obj)
    {
        GoToPlace(CareerScreen.PLACE);
    }
#endregion LL2 - Modified view stuff
    /// <summary>
    /// The personal best flag is not used in the text; the score simply replaces the first "%@" in
    /// the format string.
    /// </summary>
    private string FormatScore(int score, bool newPersonalBest)
    { 
        return TWUtils.ReplaceFirst(LStr.Get(LS_SCORE_STD_FORMAT), "%@", score.ToString());
    }
    
    protected override void ScreenGoSetup()
    {
        Debug.Log("SongResults Presenter Handle - " + ServiceLocator.Get.GetService<HandleModel>().Handle); 
        SongModel song = Model.Song;

        m_view.Bkg.Hide(false);
        
        m_songThumbnailPresenter.Reset();
        m_songThumbnailPresenter.Model = Model.Song;
        m_songThumbnailPresenter.Bind();
        m_songThumbnailPresenter.Go();
        
        m_view.TitleLabel.Text = song.Title;
        
        m_view.ArtistAndDifficultyLabel.Text = song.Artist;

        // Saving the result also reports whether it is a new personal best, which drives the label
        // below.
        m_IsScoreSubmissionNewPersonalBest =
            ServiceLocator.Get.GetService<SongLibraryModel>().SaveResult(Model.GamePlayModel);
            
    	m_view.ScoreLabel.Text = FormatScore(Model.Score.Points, m_IsScoreSubmissionNewPersonalBest);
        Debug.Log("Stars - " + Model.Score.Stars);
        m_starsPresenter.DisplayStars(Model.Score);
        #region LL2 - New High Score label
        ((LL2SongResultsView)m_view).NewHighScoreLabel.Text = string.Empty;
        if(m_IsScoreSubmissionNewPersonalBest)
        {
            ((LL2SongResultsView)m_view).NewHighScoreLabel.Text = LStr.Get(LS_SCORE_NEW_PERSONAL_BEST);
        }
        #endregion LL2 - New high score label
            

        #region LL2 - set the difficulty Label

        // Set my the difficulty label.
        ((LL2SongResultsView)m_view).DifficultyLabel.Text = Model.GamePlayModel.Difficulty.LevelDisplayName;

        #endregion LL2 - set the difficulty label

        // Region ranks are never shown on this screen.
        HideRegionRankBoxes(true);
    }

    /// <summary>
    /// Convenience method to hide all region rank box graphics.
    /// </summary>
    /// <param name="tf">If true, hide the graphics.</param>
    private void HideRegionRankBoxes(bool tf)
    {
        m_rankGlobalButtonPresenter.Hide(tf);
        m_rankCountryButtonPresenter.Hide(tf);
        m_rankUSStateOrNonUSCityButtonPresenter.Hide(tf);
        m_rankUSCityButtonPresenter.Hide(tf);
    }
    
    void OnRetrySongReset(Notification n)
    {
        
    }
	/// <summary>
	/// Chooses the store destination from the pack that holds the song just played.
	/// </summary>
	private void OnSongStoreClick(IUIObject obj)
	{
		// when presenting the user with the song store, either show all songs, or if on 
		// free song result screen, show a pack by that artist
		SongPackModel songPack = 
			ServiceLocator.Get.GetService<StoreModel>().GetSongPackFromSongID(ServiceLocator.Get.GetService<GamePlayModel>().Song.Id);

		// if service does not find this song in a pack, or the services is not loaded, 
		// the the service will return null (error).
		if(songPack == null)
		{
			// No pack found, or the store is not loaded: falls back to the general store.
			Debug.Log("[" + Time.time + "] - " + GetType() 
			          + "::OnSongStoreClick() - Song (" + ServiceLocator.Get.GetService<GamePlayModel>().Song.Id 
			          + ") was not found in a store pack or store was not loaded");
			// go to song store
            GoToPlace(StoreScreen.PLACE);
            
			return;
		}


		// if song is free go either to another pack by the free song artist or to the song store
		if(songPack.IsFree)
		{
			Debug.Log("[" + Time.time + "] - " + GetType() 
			          + "::OnSongStoreClick() - Song (" + ServiceLocator.Get.GetService<GamePlayModel>().Song.Id 
			          + ") is a free song.");

            // A free song leads to another pack by the same artist when there is one.
            SongPackModel anotherPack = 
                ServiceLocator.Get.GetService<StoreModel>().GetAnotherSongPackByThisArtist(songPack);


            if(anotherPack != null){
                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::OnSongStoreClick() - found a paid pack by this artist. Going to that pack.");
                // The selected pack must be set before going to PackDetailsScreen, which shows
                // that pack.
                ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = anotherPack;
                GoToPlace(PackDetailsScreen.PLACE);
                return;

            }
            else
            {

                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::OnSongStoreClick() - did not find a paid pack by this artist. Going to song store.");
                // go to song store
                GoToPlace(StoreScreen.PLACE);
                return;
            }
		}


		// if song is not free go to song store
		if(!songPack.IsFree)
		{
			Debug.Log("[" + Time.time + "] - " + GetType() 
			          + "::OnSongStoreClick() - Song (" + ServiceLocator.Get.GetService<GamePlayModel>().Song.Id 
			          + ") is NOT a free song.");

			GoToPlace(StoreScreen.PLACE);
			return;
		}		
	}
}
