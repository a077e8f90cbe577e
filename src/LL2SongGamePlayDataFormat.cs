/*
 * Parses a song document straight into the caller's result when the requested type can hold an
 * LL2ReadOnlySong, such as object or LL2ReadOnlySong itself. Other types are logged and refused.
 */
using System.IO;
using LitJson;

public class LL2SongGamePlayDataFormat : SongGamePlayDataFormat {
	
	public bool TryParse<T>( TextReader reader, LoadResult<T> result ) where T : class {
		if ( !typeof( T ).IsAssignableFrom( typeof( LL2ReadOnlySong ) ) ) {
			UnityEngine.Debug.LogError( "Cannot parse type: '" + typeof( T ) + "', expected type XmlSongReadOnly" );
			return false;
		}
		
		LL2ReadOnlySong song = null;
		// A parse that reports success but yields null still counts as a failure.
		if ( !LL2ReadOnlySong.SongObjectMapper.TryParse( reader, out song ) || song == null ) {
			return false;
		}
		result.LoadedObject = song as T;
		return true;
	}
}
