/*
 * Holds app state as a Model component; it tracks only whether the intro played.
 */
using UnityEngine;

public class MainAppModel : MonoBehaviour, Model
{
	public bool HasIntroPlayed { get { return m_hasIntroPlayed; }
								 set { m_hasIntroPlayed = value; }
	}


	// Member Variables
	private bool m_hasIntroPlayed = false;
}
