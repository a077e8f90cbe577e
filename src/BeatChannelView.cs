/*
 * Shows one beat lane. It spawns a ChannelBeat per beat, scores a touch that lands in a beat's hit
 * window, and scores misses for beats that pass the window. The light can turns on for a hit. If
 * lightCanDurationSeconds is positive, it turns off after that time; a miss also turns it off.
 * Touches are ignored while Paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeatChannelView : MonoBehaviour, ITouchEventSubscriber, IView {
	public BeatType beatType;
	public ChannelBeat channelBeatPrefab;
	public BeatLightView lightCan;
	public Effect hitEffectPrefab;
	
	public Transform beatSpawnPointTransform;
	public Transform beatTargetTransform;
	
	public bool animateLightCan;
	public float lightCanDurationSeconds;

	private LL2SongModel SongModel {
		get {
			return ServiceManager.GetService<GameModelService>().GameModel.SongModel;
		}
	}

	private LL2ScoreModel ScoreModel {
		get {
			return ServiceManager.GetService<GameModelService>().GameModel.ScoreModel;
		}
	}

	private bool _lightOn;
	public bool LightOn {
		get {
			return _lightOn;
		}
		set {
			_lightOn = value;
			lightCan.LightOn = LightOn;
			
			if( animateLightCan ) {
				lightCan.Animating = LightOn;
			}

			// With a duration of 0, the light stays on until a miss or an explicit reset.
			if( LightOn && lightCanDurationSeconds > 0 ) {
				lightCanTurnOffTime = Time.time + lightCanDurationSeconds;
			}
			
		}
	}

	private bool m_Paused;
	public bool Paused {
		get {
			return m_Paused;
		}
		set {
			m_Paused = value;
		}
	}

	private List<ChannelBeat> beats;
	
	private bool touchedThisFrame;
	private float lightCanTurnOffTime;
	
	/// <summary>
	/// Returns the first beat in spawn order whose window contains the player time. For a beat at
	/// 1000 with thresholds of 100 and 150, that window is 900 ≤ t &lt; 1150.
	/// </summary>
	private ChannelBeat CurrentBeat {
		get {
			foreach( ChannelBeat b in beats ) {
				if( SongModel.PlayerTime >= b.Beat.StartTime - ScoreModel.BeatEarlyHitThreshold &&
					SongModel.PlayerTime <b.Beat.StartTime + ScoreModel.BeatLateHitThreshold ) {
					return b;
				}
			}
			return null;
		}
	}
	
	private void Awake() {
		beats = new List<ChannelBeat> ();
		LightOn = false;
	}
	
	private void OnEnable() {
		LightOn = false;
	}
	
	private void Update() {
		if( LightOn && lightCanTurnOffTime > 0 && Time.time > lightCanTurnOffTime ) {
			LightOn = false;
		}
		
		List<ChannelBeat> toRemove = new List<ChannelBeat>();
		
		foreach( ChannelBeat b in beats ) {
			// Each beat past its late threshold counts as a miss and is destroyed. They are
			// collected first because the list cannot change during the foreach.
			if( SongModel.PlayerTime > b.Beat.StartTime + ScoreModel.BeatLateHitThreshold ) {
				toRemove.Add(b);
			}
		}
		
		if( toRemove.Count > 0 ) {
			LightOn = false;
			foreach( ChannelBeat b in toRemove ) {
				ScoreModel.ScoreBeatMiss();
				beats.Remove(b);
				DestroyImmediate(b.gameObject);
			}
		}
	}

	private void LateUpdate() {
		touchedThisFrame = false;
	}

	public void AddBeat(IBeat beat) {
		ChannelBeat channelBeat = (ChannelBeat)Instantiate(channelBeatPrefab);
		channelBeat.transform.parent = transform;
		channelBeat.StartTransform = beatSpawnPointTransform;
		channelBeat.TargetTransform = beatTargetTransform;
		channelBeat.Beat = beat;
		channelBeat.BeatType = beatType;
		beats.Add( channelBeat );
	}
	
	public void OnTouchEvent(TouchArea sender, TouchInfo info) {
		if( Paused ) {
			return;
		}
		
		if( touchedThisFrame ) {
			return;
		}
		
		// Only one beat is consumed per touch.
		ChannelBeat hitBeat = CurrentBeat;
		if( hitBeat != null ) {
			ScoreModel.ScoreBeatHit();
			beats.Remove(hitBeat);
			DestroyImmediate(hitBeat.gameObject);
			LightOn = true;

			FlashEffect effect = (FlashEffect)Instantiate(hitEffectPrefab);
			effect.transform.parent = transform;
			effect.transform.position = beatTargetTransform.position;
		}
	}
}
