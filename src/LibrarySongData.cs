/*
 * Carries song metadata between LibrarySongModel and data.json: FromLibrarySong and WriteJson
 * produce the file, and TryParse with CopyPropsTo read it back into a model. LitJson's JsonMapper
 * fills the public properties by name, and IsValid requires Title and Id.
 */
using UnityEngine;
using System;
using System.IO;
using LitJson;
using Wordfall;

public class LibrarySongData : JsonWriteable {

	public static LibrarySongData FromLibrarySong( LibrarySongModel song ){
		return new LibrarySongData(){ Id	   = song.Id,
										Title  = song.Title,
										Artist = song.Artist,
										Album  = song.Album,
										Length = song.Length,
										Credits = song.Credits,
										Rank    = song.Rank
									 };
	}
	
	/// <summary>
	/// Album is not copied back, and Length is narrowed from double to float.
	/// </summary>
	public void CopyPropsTo( LibrarySongModel song ){
		song.Id		= Id;
		song.Title	 = Title;
		song.Artist = Artist;
		song.Length = (Single)Length;
		song.Credits =	Credits;
		song.Rank	 =	Rank;
	}
	
	/// <summary>
	/// Returns false with a null output both for unparseable JSON, which is logged, and for JSON
	/// missing Title or Id, which is not.
	/// </summary>
	public static bool TryParse( TextReader json, out LibrarySongData libSongData ){
		try{
			LibrarySongData parsed = JsonMapper.ToObject<LibrarySongData>( json );
			if( parsed.IsValid() ){
				libSongData = parsed;
				return true;
			}
			libSongData = null;
			return false;
		}
		catch( Exception e ){
			Debug.LogError("Error parsing library song json: " + e.Message);
			libSongData = null;
			return false;
		}
	}
	
	public string ToJson(){
		return JsonUtil.ToJsonObj( this );
	}
	
	public void WriteJson( JsonWriter w ){
		w.WriteObjectStart();
		JsonUtil.WriteProp( "Id", Id, w );
		JsonUtil.WriteProp( "Title", Title, w );
		JsonUtil.WriteProp( "Artist", Artist, w );
		JsonUtil.WriteProp( "Album", Album, w );
		JsonUtil.WriteProp( "Length", Length, w );
		JsonUtil.WriteProp( "Credits", Credits, w );
		JsonUtil.WriteProp( "Rank", Rank, w );
		w.WriteObjectEnd();
	}
	
	public string Id { get; set; }
	public string Title { get; set; }
	public string Artist { get; set; }
	public string Album { get; set; }
	/// <summary>
	/// A double here while the model holds a float; CopyPropsTo casts it.
	/// </summary>
	public Double Length { get; set; }
	public string Credits { get; set; }
	public int Rank { get; set; }
	
	public bool IsValid(){
		return Title != null && Id != null;
	}
}
