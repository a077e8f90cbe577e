/*
 * Holds JSON-writable records of gameplay timing: beats with start, duration and color index, and
 * words with text, start, duration and order. Each record writes one JSON object whose keys match
 * its property names.
 */
using UnityEngine;
using LitJson;

using Wordfall;

public class GameplayBeatData : JsonWriteable {
	
	public int StartTime{
		get;set;
	}
	
	public int Duration{
		get;set;
	}
	
	public int ColorIndex{
		get;set;
	}
	
	/// <summary>
	/// Writes one object with StartTime, Duration and ColorIndex as keys, in that order.
	/// </summary>
	public void WriteJson( JsonWriter w ){
		w.WriteObjectStart();
		JsonUtil.WriteProp( "StartTime", StartTime, w );
		JsonUtil.WriteProp( "Duration", Duration, w );
		JsonUtil.WriteProp( "ColorIndex", ColorIndex, w );
		w.WriteObjectEnd();
	}
}

public class GameplayWordData : JsonWriteable {
	
	public string Text{
		get; set; 
	}
	
	public int StartTime{
		get; set; 
	}
	
	public int Duration{
		get; set;
	}
	
	public int Order{
		get; set;
	}
	
	/// <summary>
	/// Writes Text, StartTime, Duration and Order as keys; a reader must use the same names.
	/// </summary>
	public void WriteJson( JsonWriter w ){
		w.WriteObjectStart();
		JsonUtil.WriteProp( "Text", Text, w );
		JsonUtil.WriteProp( "StartTime", StartTime, w );
		JsonUtil.WriteProp( "Duration", Duration, w );
		JsonUtil.WriteProp( "Order", Order, w );
		w.WriteObjectEnd();
	}
	
	public override string ToString (){
		return "GameplayWordData[" + 
				"Text=" + Text + 
				", Duration=" + Duration +
				", StartTime=" + StartTime +
				", Order=" + Order + "]";
	}
}
