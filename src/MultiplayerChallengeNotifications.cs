/// <summary>
/// Challenge notifications for load outcomes, an accept confirmation request, and a song that is
/// not owned.
/// </summary>
public enum MultiplayerChallengeNotifications {
        LOAD_SUCCESS,
        LOAD_FAIL,
        REQUEST_CONFIRM_ACCEPT,
        CHALLENGE_SONG_NOT_OWNED
}
