using System.Globalization;

using UnityEngine;

/// <summary>
/// Song volume kept in PlayerPrefs (full volume until one is saved).
/// </summary>
public class PlayerPrefsVolumeModel : VolumeModel
{
	private static string PROP_VOLUME = "Volume";

	public float Volume
	{
		get { return TWUtils.ParseFloat(PlayerPrefs.GetString(PROP_VOLUME), 1f); }
	}

	public void AdjustVolumeToSaved(AudioSource s)
	{
		s.volume = Volume;
	}

	public void AdjustVolumeAndSave(AudioSource s, float v)
	{
		s.volume = v;
		PlayerPrefs.SetString(PROP_VOLUME, v.ToString(CultureInfo.InvariantCulture));
	}
}
