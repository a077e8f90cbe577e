/*
 * Reads and writes simple key=value text, one pair per line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PropertiesPersistanceHelper {

	private static char[] DELIM = {'='};
	
	/// <summary>
	/// Blank lines are skipped and lines without '=' are logged. For "a = b=c" the key is "a" and
	/// the value "b", since only the first two split parts are used; a repeated key makes
	/// Dictionary.Add throw.
	/// </summary>
	public static Dictionary<string, string> ReadProperties( StreamReader reader ){
		Dictionary<string, string> rslt = new Dictionary<string, string>();
		string line = null;
		while( ( line = reader.ReadLine() ) != null ){
			if( line == null || ( line = line.Trim() ).Length == 0 ){
				continue;	
			}
			string[] keyVal = line.Split( DELIM );
			if( keyVal == null || keyVal.Length < 2 ){
				Debug.Log("PropertiesPersistanceHelper::ReadProperties() Invalid keyval: '" + line + "'");	
			}
			else{
				rslt.Add( keyVal[ 0 ].Trim(), keyVal[ 1 ].Trim() );	
			}
		}
		return rslt;		
	}
	
	/// <summary>
	/// Writes pairs in the dictionary's key enumeration order, with no trimming or escaping.
	/// </summary>
	public static void WriteProperties( Dictionary<string, string> d, StreamWriter writer ){
		foreach( string key in d.Keys ){
			string val = d[ key ];
			writer.WriteLine( key + "=" + val );
		}
	}	
}

public class SongPropertiesFile{
}
