/*
 * Presenter binding a move model to its view, tracking screen position, updating per time and
 * unbinding on delete.
 */
using UnityEngine;

public interface DLMovePresenter : Presenter
{
    Transform transform { get; }
    int GestureLayer { get; set; }
    DLMovePresenterScreenPosition ScreenPos { get; }
    DLMoveModel MoveModel { get; }
    DLMoveView MoveView { get; }

    void UnbindAndDelete();

    void UpdateForTime();
    void InitWith(DLMoveModel model);
}
