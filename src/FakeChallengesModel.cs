/*
 * Keeps sent challenges in memory and writes the whole list to PlayerPrefs on each send. Loading
 * reads nothing back and reports success at once, and unloading resets the list to empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FakeChallengesModel : AbstractCoLoadableModel, IChallengesModel {
	private const string ChallengesPlayerPrefsKey = "Challenges";
	private List<Challenge> challenges;
	
	public List<Challenge> Challenges {
		get { return challenges; }
	}
	
	public Challenge SelectedChallenge { get; set; }
	
	protected override IEnumerator DoLoadCoroutine() {
		Debug.Log( "[" + Time.time + "] " + GetType() + "::DoLoadCoroutine()" );
		LoadSuccess();
		yield break;
	}
	
	protected override void DoUnload() {
		challenges = new List<Challenge>();
	}
		
	public void SendChallenge(Challenge challenge) {
		challenges.Add( challenge );
		// Serialises every challenge each time, overwriting the previous value under the same key.
		PlayerPrefs.SetString( ChallengesPlayerPrefsKey, LitJson.JsonMapper.ToJson( challenges ) );
	}
}
