using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parses the values of server replies and song files, giving the default when a value does not
/// parse, and fills in "%@" placeholders of localized strings.
/// </summary>
public static class TWUtils {

	public static int ParseInt( string s, int def = 0 ){
		int val;
		return int.TryParse( s, NumberStyles.Integer, CultureInfo.InvariantCulture, out val ) ? val : def;
	}

	/// <summary>
	/// Reads "true"/"false" and, as the server sends flags, "1"/"0".
	/// </summary>
	public static bool ParseBool( string s, bool def = false ){
		bool val;
		if( bool.TryParse( s, out val ) ){
			return val;
		}
		return s == "1" || ( s != "0" && def );
	}

	public static float ParseFloat( string s, float def = 0f ){
		float val;
		return float.TryParse( s, NumberStyles.Float, CultureInfo.InvariantCulture, out val ) ? val : def;
	}

	public static DateTime ParseDateTime( string s, DateTime def ){
		DateTime val;
		return DateTime.TryParse( s, CultureInfo.InvariantCulture, DateTimeStyles.None, out val ) ? val : def;
	}

	/// <summary>
	/// Reads "x,y,z".
	/// </summary>
	public static Vector3 ParseVector3( string s ){
		string[] parts = s.Split( ',' );
		return new Vector3( ParseFloat( parts[0] ), ParseFloat( parts[1] ), ParseFloat( parts[2] ) );
	}

	public static string ReplaceFirst( string s, string find, string repl ){
		int i = s.IndexOf( find, StringComparison.Ordinal );
		return i < 0 ? s : s.Substring( 0, i ) + repl + s.Substring( i + find.Length );
	}
}
