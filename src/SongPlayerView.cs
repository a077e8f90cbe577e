using UnityEngine;

public class SongPlayerView : MonoBehaviour, IView
{
	/// <summary>
	/// Gets the song.
	/// </summary>
	/// <value>
	/// The song.
	/// </value>
	public ISong Song { get; private set; }
	
	/// <summary>
	/// Gets the current time of the audio clip, in milliseconds.
	/// </summary>
	/// <value>
	/// The time index.
	/// </value>
	public int TimeIndex
	{
		get
		{
			// Converts the sample position to milliseconds. For example, sample 88200 with a
			// period near 0.0227 gives about 2000.
			return (int)((this.audio.timeSamples * this.samplePeriod));
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="Minelix.MinelixGame.CueCards.SongPlayer"/> is finished.
	/// </summary>
	/// <value>
	/// <c>true</c> if finished; otherwise, <c>false</c>.
	/// </value>
	public bool Finished
	{
		get
		{
			// the stream is finished only after the clip has played
			return !this.audio.isPlaying && this.playing;
		}
	}
	
	#region Transport Controls
	/// <summary>
	/// Plays the audio clip.
	/// </summary>
	public void Play()
	{
		this.playing = true;
		this.audio.Play();
	}
	
	/// <summary>
	/// Pauses the audio clip playback.
	/// </summary>
	public void Pause()
	{
		this.playing = false;
		this.audio.Pause();
	}
	public bool isPaused() { return !this.playing; }
	#endregion

	private float samplePeriod;
	private bool playing;

    /// <summary>
    /// The seek speed
    /// </summary>
    public float seekSpeed;
	
	private void Awake()
	{}
	
	// Use this for initialization
	public void Load(ISong song)
	{
		Debug.Log("Loading Song: " + song.ToString());
		
		this.Song = song;
		
        this.audio.clip = ServiceLocator.Get.GetService<LL2GamePlayModel>().Audio;

        if (this.audio.clip != null)
        {
            // Milliseconds per sample: 1000 divided by samples per second. A 44100 Hz clip gives
            // about 0.0227. If the clip is null, the period keeps its old value, which is 0 when
            // nothing has been loaded yet.
            this.samplePeriod = 1000 / ((float)this.audio.clip.samples / this.audio.clip.length);
        }
	}
}
