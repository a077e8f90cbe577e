using UnityEngine;

/// <summary>
/// Data for one ad, tied to a song by SongId.
/// </summary>
public interface AdDataModel : Model
{
	int IdNum {get;set;}
	int SongId {get;set;}
	//the percent chance this ad will show. 0 <= showPercent <= 1
	float ShowPercent {get;set;}
	bool ShowOnce {get;set;}
    AdDataType AdType { get; set; }
    string MessageBoxText { get; set; }
    string AdContent { get; set; }
	string AdUrl {get;set;}
	string YesButton {get;set;}
	string NoButton {get;set;}
}
