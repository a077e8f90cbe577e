using UnityEngine;

public class VenueView : MonoBehaviour, IView
{
    /// <summary>
    /// The venue.
    /// </summary>
    public Venue venue;

	/// <summary>
	/// The intro movie.
	/// </summary>
    public string introMovie;

	/// <summary>
	/// The intro background color.
	/// </summary>
    public Color introBackgroundColor;

	/// <summary>
	/// The intro scaling mode.
	/// </summary>
    public iPhoneMovieScalingMode introScalingMode;

	/// <summary>
	/// The amount of time by which the movie start should be delayed.
	/// </summary>
	public float movieWaitTime;
	private float movieEndTime;
	
	/// <summary>
	/// Play the venue intro.
	/// </summary>
	public void PlayIntro()
	{
		// The end time is only the wait time measured from now, on the real-time clock. Pausing or
		// rescaling game time does not stretch it.
		movieEndTime = Time.realtimeSinceStartup + movieWaitTime;	// no buffer
		
		Debug.Log(
			string.Format("VenueView[{0}].PlayIntro() - '{3}' movieEndTime={1} Time.realtimeSinceStartup={2}", 
			name,
			movieEndTime,
			Time.realtimeSinceStartup,
			introMovie));
	}

	public bool IntroMovieFinished
	{
		get; private set;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// don't accept the end of the movie as complete unless there's a valid movie end time set
		if (!IntroMovieFinished && movieEndTime > 0.0f && Time.realtimeSinceStartup > movieEndTime)
		{
			Debug.Log(string.Format("VenueView[{0}].Update() - IntroMovieFinished @ {1}", name, Time.realtimeSinceStartup));
			IntroMovieFinished = true;
		}
	}
}
