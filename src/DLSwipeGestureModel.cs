/*
 * Swipe gesture model that takes input either as an array of equidistant points or as single swipe
 * vectors, and uses InputComplete to signal that touch input is done. It exposes a settled result
 * alongside a working result, the evaluation endpoints and the timing state. Scoring can be shaped
 * through a result handler delegate and a score modifier.
 */
using System;
using UnityEngine;

public interface DLSwipeGestureModel: DLGestureModel, DLReversableGestureModel
{
	 event EventHandler GestureEnded;
	 DLResult Result {get;} // following score
	 bool IsScoring {get;}
	 DLTimeWindow.State CurState {get;}
	 void SetResultHandler(DLGestureResultHandlerDelegate d);
	 DLSwipeGestureModel SetGestureScoreModifier(DLGestureScoreModifier modifier);
	 float TimeSinceStart {get;}
	 DLResult WorkingResult{get;}
	 Vector3 EvalFrom {get;}
	 Vector3 EvalTo {get;}
	 void InputComplete(); //to be used by Touch gestures to indicate complete
	 void SetEquidistantSwipePoints(Vector3[] swipe);
	 void ApplySwipe(Vector3 swipe);
}
