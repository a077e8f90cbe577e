/*
 * Maps an XML response of repeated "ad" elements into a list of TWAdDataModel objects. The
 * constructor wraps a per-ad content handler in a list mapper, so each "ad" element yields one
 * model, which the handler fills field by field as child elements close. BannerAdsList exposes the
 * result.
 */
using System.Collections.Generic;

public class AdManagerRequest : TWMonoXmlObjectServiceRequest<List<TWAdDataModel>>
{
    public List<TWAdDataModel> BannerAdsList 
	{
		get 
		{
			// Callers get an empty list instead of null when nothing was mapped, so they can read
			// Count without a check.
			var obj = MappedObject;
			return obj != null ? obj : new List<TWAdDataModel>();
		}
	}

    internal class AdDataModelContentHandler : GenericMonoXmlObjectMapper<TWAdDataModel>
    {
        public AdDataModelContentHandler(string elemName)
            : base(elemName)
        {

        }
        /// <summary>
        /// Runs as each element ends: the name is compared with the element constants and the text
        /// is copied into the ad being built. Text that fails to parse leaves the field at its
        /// default, e.g. an "id" of "abc" keeps IdNum at 0.
        /// </summary>
        protected override void DoSelfOnEndElement(string name)
        {
            if (name == ELEM_ID)
            {
				var val = 0;
				if (int.TryParse(GetElementContent(), out val))
				{
					CurMappedObject.IdNum = val;
				}
            }
            else if (name == ELEM_SONG_ID)
            {
				var val = 0;
				if (int.TryParse(GetElementContent(), out val))
				{
					CurMappedObject.SongId = val;
				}
            }
			else if (name == ELEM_SHOW_PERCENT)
			{
				var val = 0f;
				// float.TryParse without a culture argument uses the current culture, so the
				// decimal separator accepted for "show_percent" follows device settings.
				if (float.TryParse(GetElementContent(), out val))
				{
					CurMappedObject.ShowPercent = val;
				}
			}
			else if (name == ELEM_SHOW_ONCE)
			{
				var val = false;
				// bool.TryParse accepts only "true" or "false", ignoring case; "1" or "yes" leaves
				// ShowOnce false.
				if (bool.TryParse(GetElementContent(), out val))
				{
					CurMappedObject.ShowOnce = val;
				}
			}
			else if (name == ELEM_AD_TYPE)
			{
				var val = 0;
				if (int.TryParse(GetElementContent(), out val))
				{
					switch (val)
					{
						case 0:
							CurMappedObject.AdType = AdDataType.TICKER;
							break;
						case 1:
							CurMappedObject.AdType = AdDataType.MESSAGE_BOX;
							break;
						case 2:
							CurMappedObject.AdType = AdDataType.WEB_PAGE;
							break;
						case 3:
							CurMappedObject.AdType = AdDataType.BANNER;
							break;
						// Any value outside 0 to 3, such as 7 or -1, becomes REPORT_LINK.
						default:
							CurMappedObject.AdType = AdDataType.REPORT_LINK;
							break;
					}
				}
			}
			else if (name == ELEM_MESSAGE_BOX)
			{
				CurMappedObject.MessageBoxText = GetElementContent();
			}
			else if (name == ELEM_AD_CONTENT)
			{
				CurMappedObject.AdContent = GetElementContent();
			}
			else if (name == ELEM_AD_URL)
			{
				CurMappedObject.AdUrl = GetElementContent();
			}
			else if (name == ELEM_YES_BUTTON)
			{
				CurMappedObject.YesButton = GetElementContent();
			}
			else if (name == ELEM_NO_BUTTON)
			{
				CurMappedObject.NoButton = GetElementContent();
			}
        }
    }
	
	static private string ELEM_AD = "ad";
	static private string ELEM_ID = "id";
    static private string ELEM_SONG_ID = "song_id";
    static private string ELEM_SHOW_PERCENT = "show_percent";
    static private string ELEM_SHOW_ONCE = "show_once";
	static private string ELEM_AD_TYPE = "ad_type";
	static private string ELEM_MESSAGE_BOX = "msg_box_txt";
	static private string ELEM_AD_CONTENT = "ad_content";
	static private string ELEM_AD_URL = "ad_url";
	static private string ELEM_YES_BUTTON = "yes_button";
	static private string ELEM_NO_BUTTON = "no_button";
	
	public AdManagerRequest(ServiceRequestContent req)
		: base(req)
	{
		var mapper = new AdDataModelContentHandler(ELEM_AD);
		this.SetMapper(new GenericMonoXmlListMapper<TWAdDataModel>(mapper));
	}
	
}
