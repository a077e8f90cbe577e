/*
 * Holds a read-only song (metadata, per-difficulty lyrics, beats and BPM changes) and builds it
 * from XML through SmallXmlParser callbacks. TryParse runs a SongObjectMapper, which reads the
 * root "song" attributes and hands each "difficulty", "beats" or "bpms" child to a list mapper.
 * Each list mapper uses an item mapper for "word" (with nested "part"), "beat" or "bpm" elements.
 * The song mapper subscribes to a list mapper's result events just before activating it and
 * unsubscribes when it reports back, then takes control again. When the song element closes, the
 * collected difficulties are stored, and Lyrics picks one of them by Difficulty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Xml;
using UnityEngine;

public class LL2ReadOnlySong : ISong
{
	#region Constants
		
	// Song Format version constant. Initial: 1. May change in the future
	private const int	LL2SONGFMTVER		= 2;

	#endregion
	
	#region Instance Variable Accessors
		
    public int SongId { get; set; }
    public int FormatVersion { get; set; }
    public int SongVersion { get; set; }

    public string Artist { get; set; }
    public string Album { get; set; }
    public string Title { get; set; }
    public string Credits {  get; set; }
    
    public float Length { get; set; }	// seconds

    #endregion
	
	#region Instance Variables

	/// <summary>
	/// One lyric array per parsed difficulty element, in document order; Lyrics indexes it with the
	/// integer value of Difficulty.
	/// </summary>
	private List<ILyric[]> m_lyricDifficulties = new List<ILyric[]>();

	public DifficultyLevel Difficulty { get; set; }

	public ILyric[] Lyrics
	{
		get
		{
			// Out-of-range levels fall back to the nearest stored difficulty: with 3 difficulties,
			// level 5 gives index 2 and a negative level gives index 0.
			int index = Mathf.Clamp((int)Difficulty, 0, m_lyricDifficulties.Count - 1);
			return m_lyricDifficulties[index];
		}
	}

	private IBeat[] m_beats = new IBeat[] {};

	public IBeat[] Beats
	{
		get { return m_beats; }
		// A null assignment is stored as an empty array, so Beats never returns null.
		set { m_beats = value != null ? value : new IBeat[]{}; }
	}

	private IBpm[] m_bpms = new IBpm[] {};

	public IBpm[] Bpms
	{
		get { return m_bpms; }
		// As with Beats, null becomes an empty array so callers can iterate without a check.
		set { m_bpms = value != null ? value : new IBpm[]{}; }
	}

	public		Texture2D	Thumbnail		{ get; set; }

	public 		string		AudioPath		{ get; set; }
	
	#endregion 

	#region Lyric Difficulties

	/// <summary>
	/// A null or empty list is ignored, so the previously held difficulties stay in place.
	/// </summary>
	public void SetLyricDifficulties(List<ILyric[]> diffs)
	{
		if (diffs != null && diffs.Count > 0) {
			m_lyricDifficulties = diffs;
		}
	}

	#endregion
	
	#region Class Storage 

	internal class LyricData : ILyric 
	{
		public int StartTime { get; set; } 
		/// <summary>
		/// Derived rather than stored: StartTime 1000 with Duration 250 gives 1250.
		/// </summary>
		public int EndTime { get { return StartTime + Duration; } } // Milliseconds
		public int Duration { get; set; } // Milliseconds
		public int Screen { get; set; }
		public Vector3 Position { get; set; }
		public int[] MapTiles { get; set; }
		public IPart[] Parts { get; set; }
		
		// Empty properties for Interface compliance
		public string Text { get; set; }
		public bool Cleared { get; set; }

		/// <summary>
		/// Builds one debug line with the lyric's own fields, then appends one segment per part
		/// with its timing, state, type, length and text.
		/// </summary>
		public override string ToString()
		{
			string str = "LyricData - " +
				"StartTime: " + StartTime + ", " +
				"EndTime: " + EndTime + ", " +
				"Duration: " + Duration + ", " +
				"Screen: " + Screen + ", " +
				"Position: " + Position + ", " +
				"MapTiles: " + MapTiles + ", " +
				"Parts Count: " + Parts.Length + ", " +
				"Text: " + Text;

			for (int i = 0; i < Parts.Length; ++i)
			{
				str += "    Parts " + i + " : " +
					"StartTime: " + Parts[i].StartTime + ", " +
					"EndTime: " + Parts[i].EndTime + ", " +
					"Duration: " + Parts[i].Duration + ", " +
					"Active: " + Parts[i].Active + ", " +
					"Type: " + Parts[i].Type + ", " +
					"Length: " + Parts[i].Length + ", " +
					"Text: " + Parts[i].Text;
			}

			return str;
		}
	}

	internal class BeatData : IBeat
	{
		public int StartTime { get; set; }
		public int HitType { get; set; }
	}

	public class BpmData : IBpm
	{
		public int StartTime { get; set; }
		public float Value { get; set; }
	}

	internal class PartData : IPart
	{
        /// <summary>
        /// The text of the part
        /// </summary>
		public	string		Text			{ get; set; }

		public	int			StartTime		{ get; set; }
		public	int			EndTime			{ get { return StartTime + Duration; } }
		public	int			Duration		{ get; set; }
		public	bool		Active			{ get; set; }
		public	PartType	Type			{ get; set; }
		public	float		Length			{ get; set; }
	}
	
	#endregion
	
	#region Convenience Properties 

	/// <summary>
	/// Counts distinct Screen values across the current difficulty's lyrics: screens 0, 0, 1, 3
	/// give 3.
	/// </summary>
	private int ScreenCount {
		get { 
			List<int> screens = new List<int>();
			foreach(ILyric lyric in Lyrics) {
				if (!screens.Contains(lyric.Screen)) {
					screens.Add(lyric.Screen);
				}
			}
			return screens.Count;
		}
	}

	#endregion	
	
	#region Object Overrides
	public override string ToString()
	{
		return string.Format ("[XmlSongReadOnly: SongId={0}, Artist={1}, Album={2}, Title={3}, Credits={4}, Length={5}, AudioPath={6}]", 
			  SongId, Artist, Album, Title, Credits, Length, AudioPath); 
	}	
	#endregion

	#region SongObjectMapper

	/// <summary>
	/// Maps from XML to LL2ReadOnlySong Objects
	/// </summary>
	public class SongObjectMapper : GenericMonoXmlObjectMapper<LL2ReadOnlySong>
	{
		#region Class data
    	/// <summary>
    	/// Lyric arrays collected from successful difficulty mappings during one parse; handed to
    	/// the song when the song element ends.
    	/// </summary>
    	private List<ILyric[]> m_lyricDifficulties;

		private GenericMonoXmlListMapper<ILyric>	m_lyricListMapper;
		private GenericMonoXmlListMapper<IBeat>		m_beatListMapper;
		private GenericMonoXmlListMapper<IBpm>		m_bpmListMapper;
		
		#endregion
		
		#region Constructors (Initialize)
		/// <summary>
		/// The root element is "song"; each list mapper is bound to its container element name and
		/// to the item mapper that builds one entry.
		/// </summary>
		public SongObjectMapper() : base("song")
		{
			m_lyricListMapper = new GenericMonoXmlListMapper<ILyric>("difficulty", new LyricXmlObjectMapper());
			m_beatListMapper = new GenericMonoXmlListMapper<IBeat>("beats", new BeatDataXmlObjectMapper());
			m_bpmListMapper = new GenericMonoXmlListMapper<IBpm>("bpms", new BpmDataXmlObjectMapper());
		}
		
		/// <summary>
		/// Uses a fresh mapper per call. It returns false with a null song if the parser throws or
		/// if the mapped object fails validation, and logs the reason in both cases.
		/// </summary>
		public static bool TryParse(TextReader r, out LL2ReadOnlySong xmlSong)
		{
			SongObjectMapper handler = new SongObjectMapper();
			
			SmallXmlParser parser = new SmallXmlParser();
			try {
				parser.Parse(r, handler);
			} catch (Exception e) {
				Debug.LogError("[" + Time.time + "] XmlSongObjectMapper::TryParse parse error: " + e.Message);
				xmlSong = null;
				return false;
			}
			
			string error = null;
			if (handler.IsMappedObectValid(out error)) {
				xmlSong = handler.CurMappedObject;
				return true;
			} else {
				Debug.LogError("[" + Time.time + "] XmlSongObjectMapper::TryParse mapped object is invalid: " + error);
				xmlSong = null;
				return false;
			}
			
		}

		/// <summary>
		/// A new list per parse, so difficulties from an earlier document are not carried into the
		/// next song.
		/// </summary>
		public override void Reset() {
        	base.Reset();
			m_lyricDifficulties = new List<ILyric[]>();
		}

		#endregion
		#region Parse Implementation (the Magic Horse) ... 

		/// <summary>
		/// Each list element resets its mapper and subscribes the handlers before activation. The
		/// After... methods remove them again, so repeated elements of the same kind do not stack
		/// duplicate subscriptions. Other child names are ignored here.
		/// </summary>
		protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
			if (name == ElemName)
			{
				StartXmlSong(attrs);
			}
			else if (name == m_lyricListMapper.ElemName)
			{
				m_lyricListMapper.Reset();
				m_lyricListMapper.MappingSucceeded += OnDifficultyMappingSucceeded; 
				m_lyricListMapper.MappingFailed += OnDifficultyMappingFailed; 
				ActivateHandlerWithElement(m_lyricListMapper, name, attrs);
			}
			else if (name == m_beatListMapper.ElemName)
			{
				m_beatListMapper.Reset();
				m_beatListMapper.MappingSucceeded += OnBeatListMappingSucceeded;
				m_beatListMapper.MappingFailed += OnBeatListMappingFailed;
				ActivateHandlerWithElement(m_beatListMapper, name, attrs);
			}
			else if (name == m_bpmListMapper.ElemName)
			{
				m_bpmListMapper.Reset();
				m_bpmListMapper.MappingSucceeded += OnBpmListMappingSucceeded;
				m_bpmListMapper.MappingFailed += OnBpmListMappingFailed;
				ActivateHandlerWithElement(m_bpmListMapper, name, attrs);
			}
		}

		/// <summary>
		/// Difficulties must be attached before the base class finishes the song; if none
		/// succeeded, the empty list is ignored by SetLyricDifficulties.
		/// </summary>
		protected override void OnEndObjectElement()
		{
			CurMappedObject.SetLyricDifficulties(m_lyricDifficulties);
        	base.OnEndObjectElement();
		}
		#endregion
		#region Misc. Parsing Helpers

		/// <summary>
		/// Copies known attributes onto the song being built; unknown attributes are skipped and
		/// absent ones leave the property unchanged.
		/// </summary>
		private void StartXmlSong(SmallXmlParser.IAttrList attrs)
		{
			LL2ReadOnlySong song = CurMappedObject;
			
			int n = attrs.Length;
			for (int i = 0; i < n; i++) 
			{
				string attrName = attrs.GetName(i);
				
				if (attrName == "title") {
					song.Title = attrs.GetValue(i);
				} else if (attrName == "artist") {
					song.Artist = attrs.GetValue(i);
				} else if (attrName == "length") {
					song.Length = TWUtils.ParseFloat(attrs.GetValue(i), 0);
				} else if (attrName == "songid") {
					song.SongId = TWUtils.ParseInt(attrs.GetValue(i), 1);
				} else if (attrName == "album") {
					song.Album = attrs.GetValue(i);
				} else if (attrName == "credits") {
					song.Credits = attrs.GetValue(i);
				} else if (attrName == "formatversion") {
					song.FormatVersion = TWUtils.ParseInt(attrs.GetValue(i), 1);
				} else if (attrName == "songversion") {
					song.SongVersion = TWUtils.ParseInt(attrs.GetValue(i), 1);
				}
				
			}
		}
		
		#endregion
		#region Mapper Event Handlers
		
		/// <summary>
		/// Successful difficulties are appended in order. A failed one is not added, so later
		/// difficulties shift down one index.
		/// </summary>
		private void OnDifficultyMappingSucceeded(object sender, List<ILyric> lyrics)
		{
			m_lyricDifficulties.Add(lyrics.ToArray());
			AfterDifficultyMapping();
		}
		
		private void OnDifficultyMappingFailed(object sender, string error)
		{
			Debug.LogWarning("[" + Time.time + "] " + GetType() + "::OnDifficultyMappingFailed: error=" + error);
			AfterDifficultyMapping();
		}
		
		/// <summary>
		/// Unsubscribes first so the next difficulty element starts with exactly one subscription,
		/// then returns parsing to the song mapper.
		/// </summary>
		private void AfterDifficultyMapping()
		{
			m_lyricListMapper.MappingSucceeded -= OnDifficultyMappingSucceeded; 
			m_lyricListMapper.MappingFailed -= OnDifficultyMappingFailed;
			
			SetSelfActiveHandler();
		}

		private void OnBeatListMappingSucceeded(object sender, List<IBeat> beats)
		{
			// Replaces the whole beat array; if several "beats" elements appear, the last
			// successful one wins.
			CurMappedObject.Beats = beats.ToArray();
			AfterBeatListMapping();
		}

		private void OnBeatListMappingFailed(object sender, string error)
		{
			Debug.LogWarning("[" + Time.time + "] " + GetType() + "::OnBeatListMappingFailed: error=" + error);
			AfterBeatListMapping();
		}

		private void AfterBeatListMapping()
		{
			m_beatListMapper.MappingSucceeded -= OnBeatListMappingSucceeded; 
			m_beatListMapper.MappingFailed -= OnBeatListMappingFailed;
			
			SetSelfActiveHandler();
		}

		private void OnBpmListMappingSucceeded(object sender, List<IBpm> bpms)
		{
			CurMappedObject.Bpms = bpms.ToArray();
			AfterBpmListMapping();
		}

		private void OnBpmListMappingFailed(object sender, string error)
		{
			Debug.LogWarning("[" + Time.time + "] " + GetType() + "::OnBpmListMappingFailed: error=" + error);
			AfterBpmListMapping();
		}

		private void AfterBpmListMapping()
		{
			m_bpmListMapper.MappingSucceeded -= OnBpmListMappingSucceeded;
			m_bpmListMapper.MappingFailed -= OnBpmListMappingFailed;

			SetSelfActiveHandler();
		}
		#endregion
	}

	#endregion 

	#region XmlWordObjectMapper Class 

	/// <summary>
	/// Maps from XML to LyricData Objects
	/// </summary>
	public class LyricXmlObjectMapper : GenericMonoXmlObjectMapper<ILyric>
	{
		/// <summary>
		/// Parts of the current word in document order; the last entry is the part whose end
		/// element is being processed.
		/// </summary>
		private List<PartData>	m_parts;

		public LyricXmlObjectMapper() : base("word")
		{	
		}

		/// <summary>
		/// Starts a new LyricData and part list for every word so entries do not share state.
		/// </summary>
		public override void Reset()
		{
			CurMappedObject = new LyricData();
			m_parts = new List<PartData>();
		}

		protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
			if (name == ElemName) 
			{
				StartLyric(attrs);
			}
			else if (name == "part")
			{
				StartPart(attrs);
			}
		}

		protected override void DoSelfOnEndElement(string name)
		{
			if (name == "part")
			{
				// The open part is always the most recently added one, because StartPart appends
				// before its content is read.
				int i = m_parts.Count - 1;
				m_parts[i].Text			= GetElementContent();
				// Parts are laid end to end from the word's start. With a word StartTime of 1000
				// and part durations 200 and 300, the parts cover 1000–1200 and 1200–1500.
				m_parts[i].StartTime	= (i == 0) ? CurMappedObject.StartTime : m_parts[i - 1].EndTime;
			}
		}
		
		/// <summary>
		/// Parts are attached only when the word closes, after every part's text and start time are
		/// final.
		/// </summary>
		protected override void OnEndObjectElement()
		{
			(CurMappedObject as LyricData).Parts	= m_parts.ToArray();

			base.OnEndObjectElement();
		}

		private void StartPart(SmallXmlParser.IAttrList attrs)
		{
			PartData part = new PartData();

			int n = attrs.Length;
			for (int i = 0; i < n; i++) 
			{
				string attrName = attrs.GetName(i);
				
				if (attrName == "type") {
					// Any type value other than "swipe" gives Tap.
					part.Type = (attrs.GetValue(i) == "swipe") ? PartType.Swipe : PartType.Tap;
				} else if (attrName == "duration") {
					part.Duration = TWUtils.ParseInt(attrs.GetValue(i), 0);
				} else if (attrName == "length") {
					// Parsed as an integer, then stored in the float Length property.
					part.Length = TWUtils.ParseInt(attrs.GetValue(i), 0);
				} else if (attrName == "active") {
					part.Active = TWUtils.ParseBool(attrs.GetValue(i));
				}
			}

			m_parts.Add(part);
		}

		private void StartLyric(SmallXmlParser.IAttrList attrs)
		{
			LyricData word = CurMappedObject as LyricData;
			
			int n = attrs.Length;
			for (int i = 0; i < n; i++) 
			{
				string attrName = attrs.GetName(i);
				
				if (attrName == "startTime") {
					word.StartTime = TWUtils.ParseInt(attrs.GetValue(i), 0);
				} else if (attrName == "duration") {
					word.Duration = TWUtils.ParseInt(attrs.GetValue(i), 0);
				} else if (attrName == "screen") {
					word.Screen = TWUtils.ParseInt(attrs.GetValue(i), 0);
				} else if (attrName == "loc") {
					word.Position = TWUtils.ParseVector3(attrs.GetValue(i));
				} else if (attrName == "map") {
					// "map" holds comma-separated hexadecimal tile values: "1A,ff" gives 26 and
					// 255.
					string raw = attrs.GetValue(i);
					
					if (raw != null && raw.Length > 0) {
						string[] rawTiles = raw.Split(',');
						int[] tiles = new int[rawTiles.Length];
						for (int j = 0; j < rawTiles.Length; ++j)
						{
							try {
								// An entry that fails to parse is logged and left as 0, so the
								// array keeps one slot per comma-separated entry.
								tiles[j] = Int32.Parse(rawTiles[j], NumberStyles.HexNumber);
							} catch(Exception e) {
								Debug.LogError("Error parsing map strings: " + e.Message);
							}
						}
						word.MapTiles = tiles;
					} else {
						// A missing or empty map value gives an empty array rather than null.
						word.MapTiles = new int[]{};
					}
				}
			}
		}
	}

	#endregion

	#region Beat 

	/// <summary>
	/// Maps from XML to BeatData Objects
	/// </summary>
	public class BeatDataXmlObjectMapper : GenericMonoXmlObjectMapper<IBeat>
	{
		public BeatDataXmlObjectMapper() : base("beat")
		{	
		}

		public override void Reset()
		{
			// Each beat element gets its own object; the list mapper collects the results.
			CurMappedObject = new BeatData();
		}

		protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
			if (name == ElemName) 
			{
				// Only "startTime" and "hitType" are read; other attributes are ignored.
				BeatData curBeat = CurMappedObject as BeatData;
				int n = attrs.Length;
				for (int i = 0; i < n; i++) 
				{
					string attrName = attrs.GetName(i);

					if (attrName == "startTime") {
						curBeat.StartTime = TWUtils.ParseInt(attrs.GetValue(i), 0);
					} else if (attrName == "hitType") {
						curBeat.HitType = TWUtils.ParseInt(attrs.GetValue(i), 0);
					}
				}
			}
		}
	}

	#endregion

	#region Bpm 

	/// <summary>
	/// Maps from XML to BpmData Objects
	/// </summary>
	public class BpmDataXmlObjectMapper : GenericMonoXmlObjectMapper<IBpm>
	{
		public BpmDataXmlObjectMapper() : base("bpm")
		{
		}

		public override void Reset()
		{
			// Each bpm element gets its own object, as with beats.
			CurMappedObject = new BpmData();
		}

		protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
			if (name == ElemName) 
			{
				BpmData curBpm = CurMappedObject as BpmData;
				int n = attrs.Length;
				for (int i = 0; i < n; i++) 
				{
					string attrName = attrs.GetName(i);

					if (attrName == "startTime") {
						curBpm.StartTime = TWUtils.ParseInt(attrs.GetValue(i), 0);
					} else if (attrName == "value") {
						// BPM values keep fractions, unlike the integer start time.
						curBpm.Value = TWUtils.ParseFloat(attrs.GetValue(i), 0);
					}
				}
			}
		}
	}

	#endregion
}

#region DifficultyLevelEqualityComparer
/// <summary>
/// Compares DifficultyLevel values by equality and hashes each one by its integer value, so equal
/// levels always hash alike.
/// </summary>
public class DifficultyLevelEqualityComparer : IEqualityComparer<DifficultyLevel>
{
  public bool Equals(DifficultyLevel x, DifficultyLevel y)
  {
    return x == y;
  }

  public int GetHashCode(DifficultyLevel i)
  {
    return (int)i;
  }
}
#endregion
