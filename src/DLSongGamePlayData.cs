/*
 * Carries a song's gameplay data: the song id, the offset of the first beat, the number of
 * playable beats, the tempo, move definitions and a choreography. It is filled from JSON by
 * LitJson's JsonMapper and written back through WriteJson, which emits the same six properties
 * under their C# names.
 */
using System; 
using System.IO; 
using LitJson; 
using UnityEngine; 
using mygame;
 
/// <summary> 
/// DL's Song game play data. Json deserialization target. 
/// </summary> 
public class DLSongGamePlayData : SongGamePlayData, JsonWriteable { 
     
    private DLDataDrivenMoveDTO[]        m_moveDefinitions; 
     
    public DLSongGamePlayData() {             
    } 
    /// <summary>
    /// Gives false and null data both when the JSON maps to null and when the mapper throws; the
    /// exception is only logged as a warning.
    /// </summary>
    public static bool TryParse(TextReader json, out DLSongGamePlayData data) { 
        try { 
            data = JsonMapper.ToObject<DLSongGamePlayData>(json); 
            return data != null; 
        } catch (Exception e) { 
            Debug.LogWarning("Error parsing library song gameplay data json: " + e.Message); 
            data        =    null; 
            return false; 
        } 
    } 
     
    /// <summary>
    /// Format and ToJson return the same text.
    /// </summary>
    public string Format() { 
        return ToJson(); 
    } 
     
    /// <summary> 
    /// The song id this gameplay data is defined for. 
    /// </summary> 
    public string    SongId { get; set; } /* this must match SongModel.Id */ 
     
         
    public float FirstBeatOff { get; set; } 
         
    public int NumPlayableBeats { get; set; } 
 
 
     
         
    public int BPM { get; set; } 
           
    public string ToJson() { 
        return JsonUtil.ToJsonObj(this); 
    } 
 
    public DLDataDrivenMoveDTO[] MoveDefinitions {
        get {
            return m_moveDefinitions;
        }
        set {
            m_moveDefinitions = value;
        }
    }
 
    public DLMoveTimelineChoreographyDTO Choreography { get; set; }
 
    #region JsonWriteable 
 
    public void WriteJson(JsonWriter w) { 
        w.WriteObjectStart(); 
         
        // The names match the C# property names, which JsonMapper uses when reading, so written
        // output maps back onto this type.
        JsonUtil.WriteProp("SongId",SongId,w); 
        JsonUtil.WriteProp("FirstBeatOff",FirstBeatOff,w);         
        JsonUtil.WriteProp("NumPlayableBeats",NumPlayableBeats,w);         
        JsonUtil.WriteProp("BPM",BPM,w);         
         
        JsonUtil.WriteArrayProp("MoveDefinitions",MoveDefinitions,w); 
        JsonUtil.WriteProp("Choreography",Choreography,w); 
         
        w.WriteObjectEnd(); 
    } 
 
    #endregion 
} 
