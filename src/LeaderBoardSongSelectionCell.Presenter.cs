 /// <summary>
 /// Presents one song row in the leaderboard song list. Bind wires the row button and hands the
 /// same SongModel to a nested thumbnail presenter, in the order Reset, set Model, Bind. Go fills
 /// in title and artist and runs the thumbnail. A click stores the song in ViewChartsModel before
 /// navigating to the charts place. Unbind also calls Delete on the row view.
 /// </summary>
 public class LeaderBoardSongSelectionCellPresenter : MBGenericViewComponentPresenter<SongModel, LeaderBoardSongSelectionCellView>
 {
     public SongThumbnailPresenter m_thumbnailPresenter;

     public override void Bind()
     {
         m_view.Button.SetValueChangedDelegate(OnClick);

         m_thumbnailPresenter.Reset();
         m_thumbnailPresenter.Model = this.Model;
         m_thumbnailPresenter.Bind();
     }

     public override void Unbind()
     {
         m_thumbnailPresenter.Unbind();
         m_view.Button.SetValueChangedDelegate(null);
         m_view.Delete();
     }

     public override void Go()
     {
         UpdateDisplay();
     }

     private void UpdateDisplay()
     {
         SongModel song = this.Model;

         m_view.TitleLabel.Text = song.Title;
         m_view.ArtistNameLabel.Text = song.Artist;
 
         m_thumbnailPresenter.Go();
     }
     
     protected virtual void OnClick(IUIObject obj)
     {
         // Goto the charts screen
         ServiceLocator.Get.GetService<ViewChartsModel>().Song = this.Model;
         ServiceLocator.Get.GetService<AppController>().GoToPlace(ViewChartsScreen.PLACE);
     }
 }
