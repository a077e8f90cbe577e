/*
 * Cross-fades the tint alpha of four beat boxes so the current beat's box fades out as a
 * neighbouring box fades in. Nothing happens until Init supplies the gameplay model and sets
 * m_running.
 */
using UnityEngine; 
 
public class DLKickItUpLightBox : MonoBehaviour { 
     
    public MeshRenderer[] m_bars; 
    public MeshRenderer m_frame; 
     
    private bool m_running; 
    private DLGamePlayModel m_gamePlayModel;     
     
    public void Init(DLGamePlayModel gpModel) { 
        m_running = true; 
        m_gamePlayModel = gpModel;    
    } 
     
    // Update is called once per frame 
    private void Update () { 
        if (m_running) { 
            var pctUntilNextBeat   =    m_gamePlayModel.BeatPctOff; 
            // Boxes count down: beats 0, 1, 2 and 3 map to indices 3, 2, 1 and 0, repeating every
            // four beats.
            var beatIndex = 3 - (m_gamePlayModel.CurBeat%4); 
             
            var nonAbsPctUntilNextBeat = m_gamePlayModel.NonAbsBeatPctOff; 
            // The sign of the offset picks the neighbour, the following beat when positive and the
            // previous one otherwise; at beat 5 with a positive offset the current box is 2 and
            // the neighbour is 1, and at beat 0 with a non-positive offset -1 % 4 is -1 in C#,
            // giving index 4.
            var nextBeatIndex = 3 - ((nonAbsPctUntilNextBeat > 0.0f ? m_gamePlayModel.CurBeat + 1 : m_gamePlayModel.CurBeat - 1)%4); 
            for (int i = 0; i < m_bars.Length; ++i) { 
                foreach (var mat in m_bars[i].materials) { 
                    Color col = mat.GetColor("_TintColor"); 
                    if (i == beatIndex) { 
                        // The current box takes the offset as its alpha and the neighbour takes
                        // its complement, so the two always sum to 1.
                        col.a = pctUntilNextBeat; 
                    } else if (i == nextBeatIndex) { 
                        col.a = 1.0f - pctUntilNextBeat; 
                    } else { 
                        col.a = 0.0f; 
                    } 
                    mat.SetColor("_TintColor",col); 
                } 
            } 
        } 
    } 
} 
