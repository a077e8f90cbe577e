/*
 * Presenter that draws a gesture model on a layer, sets its colors and reacts to gesture input.
 */
using UnityEngine;

public interface DLGesturePresenter : Presenter
{
    Transform transform { get; }
    int GestureLayer { get; set; }

    void UpdateDisplay();

    void SetDefaultColor();
    void SetBaseColor(Color c);
    void OnGestureInput(DLGesture gesture);
    DLGestureModel GestureModel { get; }
}
