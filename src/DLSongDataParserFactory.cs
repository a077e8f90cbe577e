/// <summary> 
/// Creates new instances of DLSongDataParser. 
/// </summary> 
public class DLSongDataParserFactory : SongDataParserFactory {  
    public DLSongDataParserFactory() {         
    } 
     
    /// <summary>
    /// Returns a new parser on every call, since a parser keeps per-document state in its fields.
    /// </summary>
    public SongDataParser NewParserInstance() { 
        return new DLSongDataParser(); 
    } 
} 
