/// <summary>
/// Six game phases, with Intro at ordinal 0 through Leaving at 5; Paused comes before Playing.
/// </summary>
public enum GameMode {
    Intro,
    Countdown,
    Paused,
    Playing,
    PostGame,
    Leaving
}
