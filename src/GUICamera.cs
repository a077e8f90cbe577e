using UnityEngine;

/// <summary>
/// The component on the camera that draws the GUI, which the post-game screen holds as its GameCamera.
/// </summary>
public class GUICamera : MonoBehaviour {
}
