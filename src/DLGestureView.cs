/*
 * View for a gesture that is initialized, deleted and carries a presenter.
 */
using UnityEngine;

public interface DLGestureView : View
{
    Transform transform { get; }
    DLGesturePresenter GesturePresenter { get; }

    void InitGestureView();
    void DeleteGestureView();
}
