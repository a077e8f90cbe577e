/*
 * Keeps the recent locations, newest first, saved as one JSON array under a single PlayerPrefs
 * key. Loading waits until the end of the frame, reads the list and reports success. AddLocation
 * loads the list itself if needed, removes equal and null entries, puts the new location at the
 * front and writes the whole list back. Unloading only drops the list from memory and leaves the
 * saved prefs as they are.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FSRecentLocationsModel : AbstractCoLoadableModel, RecentLocationsModel {
  private static string PROP_RECENT_LOCATIONS = "_recent_locations_";
  private List<TWLocationInfo> m_recentLocations;
  
  public List<TWLocationInfo> RecentLocations {
    get { return m_recentLocations; }
  }

  //--------------------------------------
  // CoLoadableModel Overrides
  
  protected override IEnumerator DoLoadCoroutine() {
    yield return new WaitForEndOfFrame();
    m_recentLocations = LoadLocationsList();
    LoadSuccess();
  }

  public void AddLocation(TWLocationInfo location) {
    if (location == null) return;
    // The lock makes concurrent adds take turns, so the list edit and the pref write happen as one
    // step.
    lock (this) {
      if (m_recentLocations == null) {
        m_recentLocations = LoadLocationsList();
      }
      // remove any other matching locations
      for (int i = m_recentLocations.Count - 1; i >= 0; i--) {
        var loc = m_recentLocations[i];
        if (loc == null || loc.Equals(location)) {
          m_recentLocations.RemoveAt(i);
        }
      }
      // insert new location at the beginning of the array
      m_recentLocations.Insert(0, location);
      // save new list to prefs
      String recentsAsJson = JsonUtil.ToJsonArray(m_recentLocations);
      // The entire list is written on every add, replacing the stored copy.
      PlayerPrefs.SetString(PROP_RECENT_LOCATIONS, recentsAsJson);
    }
  }

  private List<TWLocationInfo> LoadLocationsList() {
    List<TWLocationInfo> recents = null;
    try {
      String s = PlayerPrefs.GetString(PROP_RECENT_LOCATIONS);
      if (s != null) {
        recents = JsonMapper.ToObject<List<TWLocationInfo>>(s);
      }
      // If nothing was parsed and recents is still null, reading Count throws here, and the catch
      // below handles it.
      for (int i = recents.Count - 1; i >= 0; i--) {
        if (recents[i] == null) recents.RemoveAt(i);
      }
    } catch (System.Exception e) {
      Debug.Log(e.Message, this);
    }
    // Any parse failure or missing data ends in an empty list, so callers never get null back.
    if (recents == null) recents = new List<TWLocationInfo>();
    return recents;
  }

  private TWLocationInfo FromJson(JsonData json) {
    TWLocationInfo loc = new TWLocationInfo();
    return loc;
  }

  private JsonData ToJson(TWLocationInfo location) {
    JsonData json = new JsonData();
    return json;
  }
  
  protected override void DoUnload() {
    m_recentLocations = null;
  }
}
