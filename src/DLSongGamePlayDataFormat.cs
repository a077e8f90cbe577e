using System.IO; 
using LitJson; 
using UnityEngine; 
 
/// <summary> 
/// Song data format for SongGamePlayData json format for this product. 
/// </summary> 
public class DLSongGamePlayDataFormat : SongGamePlayDataFormat { 
     
    public DLSongGamePlayDataFormat() { 
         
    }     
     
    /// <summary>
    /// Always parses as DLSongGamePlayData whatever T is. When T is not a base of that type, the
    /// as-cast stores null, and on parse failure result is left unchanged.
    /// </summary>
    public bool TryParse<T>(TextReader reader, LoadResult<T> result) where T : class { 
        DLSongGamePlayData parsedData = null; 
        if (!DLSongGamePlayData.TryParse(reader,out parsedData)) { 
            return false; 
        } 
        result.LoadedObject = parsedData as T; 
        return true; 
    } 
} 
