/*
 * Keeps string key-value pairs in memory for one file. Load replaces them with the file's
 * contents, GetInt and SetInt read and write single entries, and Save writes every entry back.
 */
using System.Collections.Generic;
using System.IO;

namespace Wordfall {

	/// <summary>
	/// A file of key=value lines, read and written by PropertiesPersistanceHelper. A missing file
	/// loads as empty.
	/// </summary>
	public class PropertiesFile {

		private Dictionary<string, string> m_props = new Dictionary<string, string>();

		public FileInfo File { get; set; }

		public int GetInt( string key, int def ){
			string val;
			// A missing key yields def at once. A present value goes to TWUtils.ParseInt with def
			// passed along.
			return m_props.TryGetValue( key, out val ) ? TWUtils.ParseInt( val, def ) : def;
		}

		public void SetInt( string key, int value ){
			m_props[ key ] = value.ToString();
		}

		public void Load(){
			// The map is replaced first, so a missing file leaves no keys behind from an earlier
			// Load.
			m_props = new Dictionary<string, string>();
			if( System.IO.File.Exists( File.FullName ) ){
				using( StreamReader reader = new StreamReader( File.FullName ) ){
					m_props = PropertiesPersistanceHelper.ReadProperties( reader );
				}
			}
		}

		public void Save(){
			// StreamWriter creates the file, or overwrites it, so entries that were removed from
			// the map do not survive a Save.
			using( StreamWriter writer = new StreamWriter( File.FullName ) ){
				PropertiesPersistanceHelper.WriteProperties( m_props, writer );
			}
		}
	}
}
