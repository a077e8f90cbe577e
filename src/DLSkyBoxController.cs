/*
 * Reads and writes the "_Tint" color on the attached skybox's material.
 */
using UnityEngine;

public class DLSkyBoxController : MonoBehaviour
{
	public Skybox		m_skyBox;
	
	
	public Color SkyBoxTintColor
	{
		get { return m_skyBox.material.GetColor("_Tint"); }
		set { m_skyBox.material.SetColor("_Tint", value); }
	}
}
