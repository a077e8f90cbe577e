/*
 * Sets the alpha of a tint colour on chosen material slots of several renderers, mapping a 0..1
 * percentage into a min..max alpha range. It edits sharedMaterials, so every object using those
 * materials changes with it.
 */
using UnityEngine;

public class DLTintableMesh : MonoBehaviour {
	public MeshRenderer[] m_renderers = null;
	public int[] m_materialIndexes = new int[] {1};
	public string m_colorPropName = "_TintColor";
	public float m_minAlpha = 0.2f;
	public float m_maxAlpha = 0.6f;

	public void DisplayAtPct(float pct) {
		DisplayAtPct(pct, m_minAlpha, m_maxAlpha);
	}

	public void DisplayAtPct(float pct, float minAlpha, float maxAlpha) {
		foreach(MeshRenderer r in m_renderers) {
			// Empty entries in the renderer array are skipped.
			if(r == null) continue;
			
			// With the defaults 0.2..0.6, pct 0.5 gives 0.4; out-of-range pct can pass the max but
			// the result stays within 0..1.
			float alpha = Mathf.Clamp(minAlpha + pct * (maxAlpha - minAlpha), 0.0f, 1.0f);
			Material[] mats = r.sharedMaterials;
			
			for(int i = 0; i < m_materialIndexes.Length; i++) {
				int matIx = m_materialIndexes[i];
				
				// Slot indexes past a renderer's material count are skipped; the default slot 1
				// needs at least two materials.
				if(mats.Length > matIx) {
					Material m = mats[matIx];
					Color c = m.GetColor(m_colorPropName);
					c.a = alpha;
					m.SetColor(m_colorPropName, c);
					r.sharedMaterials[matIx] = m;
				}
			}
		}
	}
}
