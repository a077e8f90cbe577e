/*
 * View for the gameplay scene that adds nothing to MBView.
 */
using UnityEngine;

public class GamePlaySceneView : MBView {
	public GamePlaySceneView () : base () {}
}
