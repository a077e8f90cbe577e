/// <summary>
/// Audio player states: stopped, playing or paused.
/// </summary>
public enum DLAudioPlayerState
{
	STOPPED,
	PLAYING,
	PAUSED
}
