/*
 * Pulses a light mesh on randomly chosen beats. Update finds the beat model through the service
 * locator on first use, then on each new beat rolls against
 * DLParkingLotEnvController.LIGHT_SEQ_PROB; a hit starts the PlayBeat coroutine and a miss clears
 * the playing flag. Unless m_displayWhenInactive is set, the mesh shows only on beats that won the
 * roll. PlayBeat grows and brightens the light as the beat offset shrinks and restores its scale
 * once the beat changes or the flag clears.
 */
using System; 
using System.Collections; 
using UnityEngine; 
 
public class DLLightSequencer : MonoBehaviour { 
    public enum ScaleType { 
        VERTICAL, 
        HORIZONTAL, 
        UNIFORM 
    } 
     
    public MeshRenderer m_lightMesh; 
    public bool m_displayWhenInactive; 
    public ScaleType m_scaleType; 
     
    /// <summary>
    /// Cached on first use by GetScaleVector, so later changes to m_scaleType or to the mesh
    /// rotation are not picked up.
    /// </summary>
    private Vector3? m_scaleVector; 
    private DLBeatTimeModel m_beatTimeModel; 
     
    private int m_beatNum; 
    private bool m_playingBeat; 
         
    /// <summary>
    /// Switches the mesh renderer together with the component, so disabling both hides the light
    /// and stops Update.
    /// </summary>
    public bool Enabled { 
        get { return enabled; } 
        set { 
            if (m_lightMesh != null) { 
                m_lightMesh.enabled = value; 
            } 
            enabled = value; 
        } 
    } 
     
    private void Update() { 
        if (m_lightMesh == null || !Enabled) return; 
         
        if (m_beatTimeModel == null) { 
            var gp = ServiceLocator.Get.GetService<DLGamePlayModel>(); 
            if (gp == null) return; 
            m_beatTimeModel = gp.BeatTimeModel; 
        } 
                 
        // m_beatNum starts at 0, so beat 0 never triggers; only a beat higher than the last one
        // seen does.
        if (m_beatTimeModel != null && m_beatTimeModel.CurBeat > m_beatNum) { 
            m_beatNum = m_beatTimeModel.CurBeat; 
            if (UnityEngine.Random.value < DLParkingLotEnvController.LIGHT_SEQ_PROB) { 
                m_playingBeat = true; 
                if (!m_displayWhenInactive && !m_lightMesh.enabled) { 
                    m_lightMesh.enabled = true; 
                } 
                StartCoroutine(PlayBeat()); 
            } else { 
                m_playingBeat = false; 
                if (!m_displayWhenInactive && m_lightMesh.enabled) { 
                    m_lightMesh.enabled = false; 
                } 
            } 
        } 
    } 
     
    private IEnumerator PlayBeat() { 
        Transform lightTrans = m_lightMesh.transform; 
        Vector3 s = GetScaleVector(); 
        Color tint = m_lightMesh.material.GetColor("_TintColor"); 
        while (m_playingBeat && m_beatTimeModel.CurBeat == m_beatNum) { 
            float beatOff = m_beatTimeModel.BeatPctOff; 
            // At an offset of 0 a uniform light reaches scale 3.5 and full alpha; at an offset of
            // 1 it is at base scale with alpha 0.3.
            lightTrans.localScale = Vector3.one + s * ((1f - beatOff) * 2.5f); 
            tint.a = 0.3f + (1f - beatOff) * .7f;             
            m_lightMesh.material.SetColor("_TintColor",tint); 
            // Runs once per frame until the playing flag clears or the beat number moves on.
            yield return new WaitForEndOfFrame(); 
        } 
        lightTrans.localScale = Vector3.one; 
    } 
     
    private Vector3 GetScaleVector() { 
        if (!m_scaleVector.HasValue) { 
            if (m_scaleType == ScaleType.UNIFORM) { 
                m_scaleVector = Vector3.one; 
            } else { 
                // VERTICAL and HORIZONTAL both take world up expressed in the mesh's local axes,
                // so growth follows world up whatever the mesh rotation.
                m_scaleVector = m_lightMesh.transform.InverseTransformDirection(Vector3.up).normalized; 
            } 
        } 
        return m_scaleVector.Value; 
    } 
} 
