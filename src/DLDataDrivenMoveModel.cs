/*
 * A move model whose name, id, animation, beat length and gestures all come from a DTO, given
 * directly or parsed from JSON by LitJson. Configuring builds one gesture model per DTO gesture, a
 * swipe or a tap indexed by its position, into the base gesture array. SetupGestures then passes
 * every beat binding to a move gesture generator. It stores the timeline built from the base's
 * start beat, on-deck beats, active beats and beat time model. NewInstance builds a fresh model on
 * the same DTO and beat time model.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class DLDataDrivenMoveModel : DLAbstractMoveModel {
	private DLDataDrivenMoveDTO m_data;

	public DLDataDrivenMoveModel(DLDataDrivenMoveDTO data) : base() {
		ConfigureWithDTO(data);
	}

	/// <summary>
	/// Leaves the DTO null, so ConfigureWithJson or ConfigureWithDTO must run before any member
	/// that reads it.
	/// </summary>
	public DLDataDrivenMoveModel() : base() {}

	public DLDataDrivenMoveModel ConfigureWithJson(string json) {
		return ConfigureWithDTO(JsonMapper.ToObject<DLDataDrivenMoveDTO>(json));
	}

	public DLDataDrivenMoveModel ConfigureWithDTO(DLDataDrivenMoveDTO data) {
		m_data = data;
		ConfigureGestures();
		return this;
	}

	public override DLMoveModel NewInstance() {
		DLMoveModel copy = new DLDataDrivenMoveModel(m_data).SetBeatTimeModel(BeatTimeModel);
		return copy;
	}

	public DLDataDrivenMoveDTO MoveDTO {
		get { return m_data; }
	}

	public override string MoveName {
		get { return m_data.MoveName; }
	}

	public override string MoveId {
		get { return m_data.MoveId; }
	}

	public override string MoveAnimationName {
		get { 
			string anim = m_data.MoveAnimationName;
			// A null or whitespace-only name falls back to the base default; otherwise the trimmed
			// name is returned.
			if (anim != null && (anim = anim.Trim()).Length > 0) {
				return anim;
			} else {
				return base.MoveAnimationName;
			}
		}
	}

	protected override int NumScoresInMoveItr {
		get {
			int numScoresInMoveItr = 0;
			foreach (DLDataDrivenMoveGestureDTO gesture in m_data.Gestures) {
				// One score per beat binding: two gestures with 3 and 1 bindings give 4.
				numScoresInMoveItr += gesture.BeatBindings.Count;
			}
			return numScoresInMoveItr;
		}
	}

	public override int MoveBeatLen {
		get { return m_data.MoveBeatLen; }
	}

	private void ConfigureGestures() {
		DLGestureModel[] gestures = new DLGestureModel[m_data.Gestures.Count];
		for (int i = 0; i < gestures.Length; i++) {
			if (m_data.Gestures[i].GestureType == DLGestureType.SWIPE) {
				gestures[i] = new DLDefaultSwipeGestureModel(i, this);
			} else {
				gestures[i] = new DLTapGestureModel(i, this);
			}
		}
		m_gestures = gestures;
	}

	protected override void SetupGestures() {
		DLMoveGestureGenerator moveGestureGenerator = new DLMoveGestureGenerator(MoveBeatLen);
		for (int i = 0; i < m_data.Gestures.Count; i++) {
			DLDataDrivenMoveGestureDTO gesture = m_data.Gestures[i];
			foreach (DLDataDrivenMoveGestureBeatBindingDTO beatBinding in gesture.BeatBindings) {
				// Index i ties each binding to gestures[i] built in ConfigureGestures, so both
				// loops must walk the DTO list in the same order.
				moveGestureGenerator.Add(new DLGestureBeatBinding(i, beatBinding.PerfectBeat, beatBinding.WindowBeatLen).
						InReverse(beatBinding.InReverse));
			}
		}
		List<DLMoveGestureTimeWindow> timeline = moveGestureGenerator.GenerateTimeline(MoveStartsOnBeat, 
				MoveOnDeckBeats, MoveActiveBeats, BeatTimeModel);
		m_timeline = timeline;
	}
}
