/*
 * Exposes a move's transform, presenter, gesture input area, board grid, gesture views, and move
 * and countdown labels.
 */
using UnityEngine;

public interface DLMoveView: Activatable
{
	Transform transform {get;}
	DLMovePresenter MovePresenter {get;}
	DLGestureInputArea GestureInputArea {get;}
	DLDanceBoardGrid DanceBoardGrid {get;}
	DLGestureView[] Gestures {get;}
  DLBeatText MoveLabel {get;}
  DLBeatText CountdownLabel {get;}
}
