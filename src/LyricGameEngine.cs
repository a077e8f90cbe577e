/*
 * Abstract song engine contract: start, stop, pause and resume a song, toggle the game, and report
 * whether it is stopped or playing. GamePlayPresenter uses IsStopped to choose between starting
 * and resuming.
 */
using UnityEngine;

public abstract class LyricGameEngine : MonoBehaviour
{
    public abstract bool IsStopped { get; }

    public abstract bool IsPlaying { get; }

    public abstract void StartSong();

    public abstract void StopSong();

    public abstract void PauseSong();

    public abstract void ResumeSong();

    public abstract void ActivateGame(bool tf);
}
