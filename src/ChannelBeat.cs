/*
 * Moves and scales one beat sprite from the spawn transform to the target while stepping through
 * sprite frames. After its start time, it shrinks away over the late hit window.
 */
using UnityEngine;

public class ChannelBeat : MonoBehaviour {
	public SpriteMap spriteMap;
	public IBeat Beat { get; set; }
	public BeatType BeatType { get; set; }
	public Transform StartTransform { get; set; }
	public Transform TargetTransform { get; set; }

	private float duration;
	private int frames;
	
	private Vector3 positionDelta;
	private Vector3 scaleDelta;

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

	private void Start() {
		// The flight time is fixed when the beat first updates, measured from the current player
		// time.
		duration = Beat.StartTime - SongModel.PlayerTime;
		frames = spriteMap.Columns-1;
		
		positionDelta = TargetTransform.position - StartTransform.position;
		scaleDelta = TargetTransform.localScale - StartTransform.localScale;
		
		transform.position = StartTransform.position;
		transform.localScale = StartTransform.localScale;
	}
	
	private void Update() {
		// t runs from 0 at spawn to 1 at the beat time. For example, with a duration of 1500 and
		// 500 left, t is about 0.67.
		float t = 1f - (Beat.StartTime - SongModel.PlayerTime)/duration;
		if( t <= 1 && t >= 0 ) {
			if( SongModel.PlayerTime < Beat.StartTime-ScoreModel.BeatEarlyHitThreshold ) {
				spriteMap.SetSprite(Mathf.FloorToInt(frames*t), (int)BeatType);
			}
			else {
				// Inside the early hit window, the last frame is held.
				spriteMap.SetSprite(frames, (int)BeatType);
			}
			
			transform.position = StartTransform.position + positionDelta*t;
			transform.localScale = StartTransform.localScale + scaleDelta*t;
		}
		else {
			// The scale drops from the target scale to zero at the late threshold; for example, 75
			// of 150 gives half scale.
			float fadeOut = (SongModel.PlayerTime - Beat.StartTime)/ScoreModel.BeatLateHitThreshold;
			transform.localScale = TargetTransform.localScale - TargetTransform.localScale*fadeOut;
		}
	}
}
