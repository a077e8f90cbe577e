using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FakeRecentLocationsModel : AbstractCoLoadableModel, RecentLocationsModel {
  /// <summary>
  /// This is the delay in seconds before the fixed list appears, two seconds by default.
  /// </summary>
  public float m_fakeLoadLatencySeconds = 2.0f;
  private List<TWLocationInfo> m_recentLocations;

  public List<TWLocationInfo> RecentLocations {
    get { return m_recentLocations; }
  }

  public void AddLocation(TWLocationInfo loc) {
    m_recentLocations.Insert(0, loc);
  }

  protected override IEnumerator DoLoadCoroutine() {
    yield return new WaitForSeconds(m_fakeLoadLatencySeconds);
    List<TWLocationInfo> recents = new List<TWLocationInfo>();
    recents.Add(new TWLocationInfo("U.S.", "California", "Los Angeles", 34.3f, -118.15f));
    recents.Add(new TWLocationInfo("U.S.", "California", "San Francisco", 34.47f, -122.26f));
    recents.Add(new TWLocationInfo("U.S.", "New York", "New York", 40.47f, -73.58f));
    recents.Add(new TWLocationInfo("U.S.", "Florida", "Miami", 25.46f, -80.12f));
    m_recentLocations = recents;
    LoadSuccess();
  }
  
  protected override void DoUnload() {
    m_recentLocations = null;
  }
}
