/// <summary>
/// Displays the delete confirmation presenter.
/// </summary>
public class DeleteConfirmationAlertPresenter : GenericModalAlertPopupPresenter<SongModel, MBModalAlertPopupView>
{
    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        // The title and body here are fixed English text, not localized keys like the other
        // alerts.
        m_view.HeaderLabel.Text = "Delete \"" + Model.Title + "\"?";
        // A smaller size and tighter spacing let the three-line message fit the alert.
        m_view.MessageLabel.SetCharacterSize(0.35f);
        m_view.MessageLabel.SetLineSpacing(0.9f);
        m_view.MessageLabel.Text = "Deleting this song will completely remove this song\n" +
                                    "from your library. You can always re-download the song.\n" +
                                    "Do you want to delete it?";
        m_view.ConfirmButton.Text = "YES";
        m_view.CancelButton.Text = "NO";

        // Only Confirm gets a handler here; Cancel keeps the base alert's behavior.
        m_view.ConfirmButton.SetValueChangedDelegate(OnDeleteConfirm);
    }

    /// <summary>
    /// Called when the user chooses to delete the song.
    /// </summary>
    /// <param name="o">A reference to the IUIObject that broadcast the event.</param>
    private void OnDeleteConfirm(IUIObject o)
    {
        // The song is deleted before the alert closes, while Model still refers to it.
        ServiceLocator.Get.GetService<SongLibraryModel>().DeleteSong(Model);
        Close();
    }
}
