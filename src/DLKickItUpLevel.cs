/*
 * Switches one environment level's renderers, equalizer animations and light sequencers on or off
 * together, skipping null arrays and null entries.
 */
using UnityEngine;

public class DLKickItUpLevel : MonoBehaviour
{
	
	public MeshRenderer[] 		m_levelRenderers;
	public DLKickItUpEq[]		m_levelEqs;
	public DLLightSequencer[]	m_levelLightSeqs;
	
	public MeshRenderer[]		m_levelRenderersDisabled;
	
	public void EnableLevel(bool tf)
	{
		if (m_levelRenderers != null) {
			foreach (MeshRenderer rend in m_levelRenderers) {
				if (rend != null) {
					rend.enabled = tf;
				}
			}
		}
		
		// These renderers are only switched off when the level is enabled; disabling the level
		// leaves them as they are.
		if (tf && m_levelRenderersDisabled != null) {
			foreach (MeshRenderer rend in m_levelRenderersDisabled) {
				if (rend != null) {
					rend.enabled = false;
				}
			}
		}
		
		if (m_levelEqs != null) {
			foreach (DLKickItUpEq eq in m_levelEqs) {
				if (eq != null) {
					eq.EnableAnim = tf;
				}
			}
		}
		
		if (m_levelLightSeqs != null) {
			foreach (DLLightSequencer lseq in m_levelLightSeqs) {
				if (lseq != null) {
					lseq.Enabled = tf;
				}
			}
		}
	}
}
