/*
 * Reads a song file in a small XML format: attributes of the song element fill the song metadata,
 * and the text of the gameplayData element is deserialized as JSON into DLSongGamePlayData. ReadTo
 * runs the parser, which calls the handler methods in document order, then copies the metadata to
 * the given song and stamps the gameplay data with the song's id. JSON failures are recorded in
 * m_error rather than thrown, and ReadTo returns false when an error was recorded or no gameplay
 * data was found. Exceptions from the XML parser itself are not caught here.
 */
using System; 
using System.IO; 
using System.Text; 
using UnityEngine; 
 
// The 'XML' data format is being deprecated and as such a much lower fidelity parser implementation 
// has been chosen to avoid the amount of memory and CPU resources of more powerful parser implementations. 
 
using MonoSmallXmlParser = Mono.Xml.SmallXmlParser; 
 
/// <summary> 
/// 'dance legend' formatted song SMALL-XML data parser. 
/// </summary> 
public class DLSongDataParser : MonoSmallXmlParser.IContentHandler, SongDataParser { 
     
    private const    string SongTag    =    "song"; 
     
    private     string     m_error = null; 
    private     string     m_id; 
         
    private     float     m_length; 
         
    private     string     m_title; 
    private     string     m_artist; 
    private     string     m_album; 
    private     string     m_credits;     
    private     int     m_difficulty; 
         
    private     DLSongGamePlayData    m_gamePlayData; 
 
 
     
    /// <summary>
    /// Reset at every start tag, so at gameplayData's end tag it holds the text read since the
    /// latest start tag, which is gameplayData's own text when it has no child elements.
    /// </summary>
    private StringBuilder     m_elementContent; 
 
    public DLSongDataParser() { 
    } 
     
     
    // API 
    public bool ReadTo(SongModel song, TextReader reader) {        
        // Parsing must finish before SetResults, which reads the error and gameplay data the
        // callbacks left behind.
        ParseXml(reader); 
        return SetResults(song); 
    } 
     
 
    public SongGamePlayData GamePlayData { 
        get { 
            return m_gamePlayData; 
        } 
    } 
     
    public float SongLength { 
        get { 
            return m_length; 
        } 
    } 
     
    public bool IsError { 
        get { 
            return (m_error != null); 
        } 
    } 
     
    public string Error { 
        get { 
            return m_error; 
        } 
    } 
 
    /// <summary>
    /// An error from parsing wins first, then missing gameplay data; the song is written only when
    /// both checks pass.
    /// </summary>
    private bool SetResults(SongModel targetSong) { 
        if (IsError) { 
            return false; 
        } 
         
        if (m_gamePlayData == null) { 
            m_error = "Unable to parse gameplay data"; 
            return false; 
        } 
         
        SetProps(targetSong); 
        // The id is read after SetProps has copied the songid attribute, so a file without that
        // attribute sets a null id on both.
        m_gamePlayData.SongId = targetSong.Id; 
 
        return true; 
    } 
 
    private void SetProps(SongModel targetSong) { 
        targetSong.Album = m_album; 
        targetSong.Artist = m_artist; 
        targetSong.DifficultyLevel = m_difficulty; 
        targetSong.Id = m_id; 
        targetSong.Title = m_title; 
        targetSong.Credits = m_credits;
    } 
 
 
    private void ParseXml(TextReader r) { 
        // Only the error is reset; the other fields keep values from any earlier parse with the
        // same instance.
        m_error = null; 
        MonoSmallXmlParser parser = new MonoSmallXmlParser(); 
        parser.Parse(r,this); 
    } 
     
    public void OnStartParsing (MonoSmallXmlParser parser) { 
        m_elementContent = new StringBuilder();        
    } 
     
    public void OnEndParsing (MonoSmallXmlParser parser) { 
        m_elementContent = null; 
    } 
     
    public void OnStartElement (string name, MonoSmallXmlParser.IAttrList attrs) { 
        m_elementContent = new StringBuilder(); 
         
        if (name == SongTag) { 
            var count = attrs.Length; 
            for (int i = 0; i < count; i++) { 
                var attrName = attrs.GetName(i); 
                if (attrName == "title") { 
                    m_title = attrs.GetValue(i); 
                } else if (attrName == "artist") { 
                    m_artist = attrs.GetValue(i); 
                } else if (attrName == "length") { 
                    // A length that doesn't parse leaves m_length at 0, since TryParse writes 0 on
                    // failure.
                    float.TryParse(attrs.GetValue(i),out m_length); 
                } else if (attrName == "songid") { 
                    m_id = attrs.GetValue(i); 
                } else if (attrName == "album") { 
                    m_album = attrs.GetValue(i); 
                } else if (attrName == "difficulty") { 
                    // An unreadable difficulty falls back to 1; a missing attribute leaves the
                    // field as it was, 0 on a new parser.
                    m_difficulty = ParseInt(attrs.GetValue(i),1); 
                } else if (attrName == "credits") { 
                    m_credits = attrs.GetValue(i); 
                } 
            }         
        } 
    } 
     
    public void OnEndElement (string name) { 
        if (name == "gameplayData") { 
            var gameplayJson = m_elementContent.ToString().Trim(); 
            try { 
                // Trimming keeps whitespace around the JSON inside the element from reaching the
                // mapper.
                m_gamePlayData = LitJson.JsonMapper.ToObject<DLSongGamePlayData>(m_elementContent.ToString().Trim()); 
                // A null result is recorded as an error through ValidateGameplayData; a non-null
                // result is kept without further checks.
                if (m_gamePlayData == null) {
                   string error; 
                   if (!ValidateGameplayData(m_gamePlayData, out error)) { 
                       m_error = "Invalid gameplay data: '"+error+"'\n" + gameplayJson; 
                       Debug.LogError(m_error); 
                    }
                }
            } catch (Exception e) { 
                // Any exception from the mapper becomes m_error with the raw text appended, so
                // ReadTo returns false instead of throwing.
                m_error = "Error parsing gameplay json: " + e.Message + "\n" + gameplayJson; 
                Debug.LogError(m_error); 
            } 
        } 
    } 
     
    public void OnChars (string s) { 
        // Chunks are appended rather than assigned, so text that arrives in several calls still
        // ends up in one piece.
        m_elementContent.Append(s); 
    } 
     
    public void OnIgnorableWhitespace (string s) { 
        //swallow 
    } 
     
    public void OnProcessingInstruction (string name, string text) { 
        //swallow 
    } 
    private bool ValidateGameplayData(DLSongGamePlayData data, out string error) { 
        error = null; 
        if (data == null) { 
            error = "gameplay data is null"; 
            return false; 
        } 
        return true; 
    } 
 
    /// <summary>
    /// Returns defaultVal when s is null or not an integer, so a difficulty of "abc" becomes 1.
    /// </summary>
    private int ParseInt(string s, int defaultVal) { 
        int val; 
        if (!int.TryParse(s,out val)) { 
            val = defaultVal; 
        } 
        return val; 
    }
} 
