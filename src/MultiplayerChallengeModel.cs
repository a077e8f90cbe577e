using UnityEngine;

/// <summary>
/// Wraps one Challenge with its store song; it also feeds the star display through SongStarsModel.
/// </summary>
public class MultiplayerChallengeModel :
    SongStarsModel,
    Model
{
    // Members

    private Challenge m_challenge;
    private SongModel m_song;


    // Creation Methods

    public MultiplayerChallengeModel(Challenge c, SongModel song)
    {
        m_challenge = c;
        m_song = song;
    }


    // Class Properties

    public SongModel Song
    {
        get { return m_song; }
    }

    public Challenge Challenge
    {
        get { return m_challenge; }
    }


    // SongStarsModel Implementation

    public int Stars
    {
        get { return Challenge.Data.Stars; }
        set { return; }
    }


    // Commands

    public void RequestConfirmAccept()
    {
        NotificationBus.Get.Dispatch<
            MultiplayerChallengeNotifications>(
            MultiplayerChallengeNotifications.REQUEST_CONFIRM_ACCEPT,
            this);
    }

    /// <summary>
    /// Accept only starts play when the library has the song and it is owned; otherwise the
    /// not-owned notification is sent.
    /// </summary>
    public void Accept()
    {
        // First see if we have the song in our library. We ultimately
        // need that, so we only send the notification if the song hasn't
        // been purchased.
        LibrarySongModel song = ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(
            Song.Id);

        if ((song == null) || (song.IsOwned == false))
        {
            NotificationBus.Get.Dispatch<
                MultiplayerChallengeNotifications>(
                MultiplayerChallengeNotifications.CHALLENGE_SONG_NOT_OWNED,
                this);
        }
        else
        {
            // The selected challenge is stored before play starts.
            ServiceLocator.Get.GetService<IChallengesModel>().
                SelectedChallenge =
                this.Challenge;

            LL2GamePlayModel gameplayModel = ServiceLocator.
                Get.GetService<LL2GamePlayModel>();

            gameplayModel.PlayChallenge(this, song);
        }
    }
}
