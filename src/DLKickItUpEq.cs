/*
 * Lights a row of equalizer bars from the gameplay model's beat offset; Init supplies the model
 * and always leaves EnableAnim off until it is set.
 */
using UnityEngine; 
 
public class DLKickItUpEq : MonoBehaviour { 
     
    public MeshRenderer[] m_bars; 
     
    private DLGamePlayModel m_gamePlayModel; 
     
    public void Init(DLGamePlayModel gpModel) { 
        EnableAnim = false; 
        m_gamePlayModel = gpModel; 
    } 
     
    public bool EnableAnim { get; set; } 
     
    private void Update() { 
        if (EnableAnim && m_bars != null) { 
            var pct      =    m_gamePlayModel.BeatPctOff; 
            // A smaller offset lights more bars: with 8 bars and an offset of 0.25, barNum is 6
            // and bars 0 through 6 show, while an offset of 0 lights them all.
            var barNum    =    Mathf.RoundToInt((1 - pct) * m_bars.Length); 
        for(int i=0;i < m_bars.Length;i++) { 
                m_bars[i].enabled = (i <= barNum); 
            } 
        }
    } 
     
    private void HideAll() { 
        if (m_bars != null) { 
            for (int i=0;i<m_bars.Length;i++) { 
                m_bars[i].enabled = false; 
            } 
        } 
    } 
} 
