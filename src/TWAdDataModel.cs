/// <summary>
/// Plain ad record filled by the ad XML mapper: ids, show percentage, a show-once flag, ad type,
/// message text, content and URL, and two button labels, with ToString listing every field for
/// logging.
/// </summary>
public class TWAdDataModel : AdDataModel
{
	public int IdNum {get; set;}
	public int SongId {get; set;}
	public float ShowPercent {get; set;}
	public bool ShowOnce {get; set;}
	public AdDataType AdType {get; set;}
	public string MessageBoxText {get; set;}
	public string AdContent {get; set;}
	public string AdUrl {get; set;}
	public string YesButton {get; set;}
	public string NoButton {get; set;}
	
	public override string ToString ()
    {
        string text = "AdInfo: Id - " + IdNum + ", SongId - " + SongId + ", Show Percent - " + ShowPercent + ", ShowOnce - " + ShowOnce + ", AdType - " + AdType + ", messageBox - " + MessageBoxText + ", Ad_Content - " + AdContent + ", Ad_url - " + AdUrl + ", YesButton - " + YesButton + ", NoButton - " + NoButton;
		return text;
	}
}
