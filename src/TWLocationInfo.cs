using LitJson;

/// <summary>
/// A player's location: city, state (may be empty outside the U.S.), country and coordinates.
/// </summary>
public class TWLocationInfo : Model, JsonWriteable
{
	public TWLocationInfo()
	{
	}

	public TWLocationInfo(string country, string state, string city, float latitude, float longitude)
	{
		CountryName = country;
		StateName = state;
		CityName = city;
		Latitude = latitude;
		Longitude = longitude;
	}

	public string CityName { get; set; }
	public string StateName { get; set; }
	public string CountryName { get; set; }
	public float Latitude { get; set; }
	public float Longitude { get; set; }

	public bool HasState()
	{
		return !string.IsNullOrEmpty(StateName);
	}

	/// <summary>
	/// "City, State" where there is a state, else "City, Country".
	/// </summary>
	public string ToDefaultDisplayString()
	{
		return CityName + ", " + (HasState() ? StateName : CountryName);
	}

	public bool Equals(TWLocationInfo other)
	{
		return other != null && CityName == other.CityName && StateName == other.StateName && CountryName == other.CountryName;
	}

	public void WriteJson(JsonWriter w)
	{
		w.WriteObjectStart();
		JsonUtil.WriteProp("CityName", CityName, w);
		JsonUtil.WriteProp("StateName", StateName, w);
		JsonUtil.WriteProp("CountryName", CountryName, w);
		JsonUtil.WriteProp("Latitude", Latitude, w);
		JsonUtil.WriteProp("Longitude", Longitude, w);
		w.WriteObjectEnd();
	}
}
