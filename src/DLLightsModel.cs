/*
 * Gives a lights presenter the game play model's beat offset, passed straight through.
 */
using UnityEngine;


public class DLLightsModel : Model {
	DLGamePlayModel m_gamePlayModel = null;
	
	public DLLightsModel(DLGamePlayModel gpModel) {
		m_gamePlayModel = gpModel;
	}
	
	public float BeatPctOff {
		get { return m_gamePlayModel.BeatPctOff; }
	}
}
