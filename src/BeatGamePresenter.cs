using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Routes each beat to the child channel view whose beatType matches the beat's hit type, and sets
/// Paused on every channel.
/// </summary>
public class BeatGamePresenter : MonoBehaviour, IPresenter {
	private Dictionary<BeatType, BeatChannelView> channels;
	
	private void Awake() {
		channels = new Dictionary<BeatType, BeatChannelView>();
		
		BeatChannelView[] channelViews = GetComponentsInChildren<BeatChannelView>();
		foreach( BeatChannelView view in channelViews ) {
			// Two views with the same beatType make Dictionary.Add throw.
			channels.Add( view.beatType, view );
		}
	}
	
	public void AddBeat(IBeat beat) {
		// A hit type with no matching channel throws KeyNotFoundException.
		channels[(BeatType)beat.HitType].AddBeat(beat);
	}

	public void Pause() {
		if( channels != null ) {
			foreach( KeyValuePair<BeatType, BeatChannelView> kvp in channels ) {
				kvp.Value.Paused = true;
			}
		}
	}

	public void Resume() {
		if( channels != null ) {
			foreach( KeyValuePair<BeatType, BeatChannelView> kvp in channels ) {
				kvp.Value.Paused = false;
			}
		}
	}
}
