/// <summary>
/// A timed lyric word whose start time and duration are held in milliseconds. The float getters
/// convert these to seconds on first use and cache the result in public fields, where -1 means not
/// yet computed, so later edits to startTime or duration are not reflected. A word lasting at least
/// 0.8 s is flagged as a duration click at construction; for example, a duration of 1200 gives 1.2
/// s and sets the flag.
/// </summary>
public class Word
{
	
	public Word (string text, int startTime, int duration, int order)
	{
		this.text = text;
		
		this.duration = duration;
		this.startTime = startTime;
		this.order = order;
		
		if(GetDurationAsFloat() >= minTimeOfDurationClick)
		{
			isDurationClick = true;
		}
	}


	public int startTime;
	public int duration;
	public string text;
	public const int miliseconds = 1000;
	private const float minTimeOfDurationClick = 0.8f;
	
	private bool isDurationClick;
	public float timeAsFloat = -1f;
	public float durationAsFloat = -1f;
	public float expirationTimeAsFloat = -1f;
	public int order = -1;

	public float GetStartTimeAsFloat ()
	{
		if (timeAsFloat < 0) 
		{
			timeAsFloat = startTime / (float)miliseconds;
		}
		return timeAsFloat;
	}
		
	public float GetDurationAsFloat ()
	{
		if (durationAsFloat < 0) 
		{
			durationAsFloat = duration / (float)miliseconds;
		}
		return durationAsFloat;
	}
	public float GetExpirationTimeAsFloat ()
	{
		if (expirationTimeAsFloat < 0) 
		{
			expirationTimeAsFloat = GetStartTimeAsFloat () + GetDurationAsFloat ();
		}
		return expirationTimeAsFloat;
	}
		
	public bool IsDurationClick()
	{
		return isDurationClick;
	}
	
	public int GetOrder()
	{
		return order;
	}
	
	
};
