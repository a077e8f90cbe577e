/*
 * Tracks playback through a loaded song and exposes the current and next lyric, beat and BPM
 * entries by index, where -1 means none has started. Update advances each index past entries whose
 * start time the player's time has passed. It also switches SongMode between lyric and beat after
 * a delay. Its own float clock, which moves only while unpaused, decides when the song is over. At
 * that point SongEndedEvent is raised once.
 */
using UnityEngine;

public class LL2SongModel : MonoBehaviour, IModel
{
    public delegate void SongEndedDelegate(LL2SongModel songModel);
    public event SongEndedDelegate SongEndedEvent;
    

    public SongPlayerView songPlayer;
    public bool showDebugInfo;

    public ISong Song 
    { 
        get
        {
            return songPlayer.Song;
        }
        set
        {
            songPlayer.Load(value);
        }
    }

    public SongMode SongMode { get; private set; }
    public bool IsPlaying { get { return songPlayer.audio.isPlaying; } }
    public int PlayerTime { get { return songPlayer.TimeIndex;  } }
    public int CurrentLyricIndex { get; private set; }
    public int CurrentBeatIndex { get; private set; }
    public int CurrentBpmIndex { get; private set; }
    public ILyric CurrentLyric { 
        get
        {
            // Index -1 gives null until the song time passes the first entry's start.
            return CurrentLyricIndex >= 0 ? Song.Lyrics[CurrentLyricIndex] : null; 
        }
    }
    public IBeat CurrentBeat { 
        get
        {
            return CurrentBeatIndex >= 0 ? Song.Beats[CurrentBeatIndex] : null; 
        }
    }
    public IBpm CurrentBpm { 
        get
        {
            return CurrentBpmIndex >= 0 ? Song.Bpms[CurrentBpmIndex] : null; 
        }
    }
    public ILyric NextLyric {
        get
        {
            // With index -1 this returns element 0. On the last element or an empty array the
            // comparison fails and null is returned.
            return CurrentLyricIndex < Song.Lyrics.Length - 1 ? Song.Lyrics[CurrentLyricIndex + 1] : null;
        }
    }
    public IBeat NextBeat { 
        get
        {
            return CurrentBeatIndex < Song.Beats.Length - 1 ? Song.Beats[CurrentBeatIndex + 1] : null;
        }
    }
    public IBpm NextBpm { 
        get
        {
            return CurrentBpmIndex < Song.Bpms.Length - 1 ? Song.Bpms[CurrentBpmIndex + 1] : null;
        }
    }

    public ILyric[] GetNextLyrics(int count)
    {
        ILyric[] lyrics = new ILyric[count];

        for (int i = 0; i < count; i++)
        {
            int index = CurrentLyricIndex + i;
            // The window starts at the current entry. For example, index 5 and count 3 on 7 lyrics
            // give lyrics 5, 6 and null; index -1 puts null in the first slot.
            lyrics[i] = index >= 0 && index < Song.Lyrics.Length ? Song.Lyrics[index] : null;
        }

        return lyrics;
    }
    public IBeat[] GetNextBeats(int count)
    {
        IBeat[] beats = new IBeat[count];

        for (int i = 0; i < count; i++)
        {
            int index = CurrentBeatIndex + i;
            beats[i] = index >= 0 && index < Song.Beats.Length ? Song.Beats[index] : null;
        }

        return beats;
    }
    public IBpm[] GetNextBpms(int count)
    {
        IBpm[] bpms = new IBpm[count];

        for (int i = 0; i < count; i++)
        {
            int index = CurrentBpmIndex + i;
            bpms[i] = index >= 0 && index < Song.Bpms.Length ? Song.Bpms[index] : null;
        }

        return bpms;
    }

    public void Play ()
    {
        songPlayer.Play();
    }

    public void Pause ()
    {
        songPlayer.Pause();
    }

    public bool isPaused ()
    {
        return songPlayer.isPaused();
    }

    public VolumeModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<VolumeModel>();
        }
    }

    void Start ()
    {
        CurrentBpmIndex = CurrentBeatIndex = CurrentLyricIndex = -1;
        timeToNextSongMode = -1;
        SongMode = SongMode.None;
        // The end-of-song clock starts at zero, separate from songPlayer's TimeIndex used below
        // for index advances.
        TimeIndex = 0;

        // The volume saved in VolumeModel is applied to the player's audio source before playback.
        Model.AdjustVolumeToSaved(songPlayer.audio);
    }

    void Update ()
    {
        if (Song == null)
            return;

        int time = songPlayer.TimeIndex;

        float lastLyricTime = 0;
        float lastBeatTime = 0;
        float songEndTime = 0;

        // An empty list contributes 0, so with no lyrics and no beats the song ends after one
        // second on this clock.
        if (Song.Lyrics.Length > 0)
            lastLyricTime = Song.Lyrics[Song.Lyrics.Length - 1].EndTime;

        if (Song.Beats.Length > 0)
            lastBeatTime = Song.Beats[Song.Beats.Length - 1].StartTime;

        songEndTime = Mathf.Max(lastLyricTime, lastBeatTime);

        // Seconds are converted to milliseconds to match entry times.
        if (!isPaused())
            TimeIndex += Time.deltaTime * 1000;

        // Sections keep advancing until one second (1000 ms) past the later of the last lyric's
        // end and the last beat's start. After that, SongEndedEvent fires once while someone
        // is subscribed.
        if (TimeIndex < songEndTime + 1000) {
            // Loops let several entries be passed in one slow frame. The strict > means an entry
            // becomes current only after its exact start time.
            while (NextLyric != null && time > NextLyric.StartTime)
                CurrentLyricIndex++;

            while (NextBeat != null && time > NextBeat.StartTime)
                CurrentBeatIndex++;

            while (NextBpm != null && time > NextBpm.StartTime)
                CurrentBpmIndex++;

            if (NextLyric != null && NextBeat != null) {
                // Lyric mode wins when the next lyric ends before the next beat starts. For
                // example, lyric 2000+500 against beat 2600 gives Lyric. The lyric delay is then
                // its duration plus 0.75 s, so 500 ms gives 1.25 s.
                nextSongMode = NextLyric.StartTime + NextLyric.Duration - time < NextBeat.StartTime - time ? SongMode.Lyric : SongMode.Beat;
                timeToNext = NextLyric.Duration / 1000f + 0.75f;
            }
            else if (NextLyric != null || NextBeat != null)
                nextSongMode = NextLyric != null ? SongMode.Lyric : SongMode.Beat;
        }
        else if (!songEndedRaised && SongEndedEvent != null) {
            // The flag is set before the call, so the event is not raised again on later frames
            // even if a handler throws.
            songEndedRaised = true;
            SongEndedEvent(this);
        }

        // A switch is scheduled only when none is pending, which is marked by -1. Leaving lyric
        // mode waits timeToNext seconds of game time; any other mode waits 1 s.
        if (timeToNextSongMode < 0 && nextSongMode != SongMode) {
            if (SongMode == SongMode.Lyric)
                timeToNextSongMode = Time.time + timeToNext;
            else
                timeToNextSongMode = Time.time + 1f;
        }

        // SongMode changes only when the scheduled Time.time passes, after which scheduling is
        // free again.
        if (timeToNextSongMode > 0 && Time.time > timeToNextSongMode) {
            timeToNextSongMode = -1;
            SongMode = nextSongMode;
        }
    }

    float timeToNextSongMode;
    float timeToNext;
    SongMode nextSongMode;

    float TimeIndex;
    /// <summary>
    /// Never reset, so SongEndedEvent fires at most once per component.
    /// </summary>
    bool songEndedRaised;
}
