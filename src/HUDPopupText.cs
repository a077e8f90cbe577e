/*
 * Moves this object from m_StartPos to m_EndPos while shrinking it from full size to zero over
 * duration seconds, then reports Done.
 */
using UnityEngine; 
 
public class HUDPopupText : MonoBehaviour { 
    public float duration = 0.5f; 
    public Vector3 m_StartPos = new Vector3(0.0f,0.0f,0.0f); 
    public Vector3 m_EndPos = new Vector3(0.0f,0.0f,0.0f); 
     
    private float     timePassed; 
         
    bool    m_Done = false; 
    public bool Done{ 
        get{return m_Done;} 
    } 
     
    void Start () { 
        m_Done = false; 
        transform.position = m_StartPos; 
    } 
     
    void Update () { 
        if( !m_Done ) { 
            timePassed += Time.deltaTime; 
            Vector3 scale; 
            // Lerp clamps its factor to 1, so overshooting the duration on the last frame still
            // lands exactly on zero scale and the end position.
            scale = Vector3.Lerp(new Vector3(1.0f,1.0f,1.0f), new Vector3(0.0f,0.0f,0.0f), timePassed/duration); 
            this.renderer.transform.localScale = scale; 
             
            Vector3 position; 
            position = Vector3.Lerp(m_StartPos, m_EndPos, timePassed/duration); 
            this.renderer.transform.position = position; 
             
            // Done is set on the frame that passes the duration, and Update does nothing after
            // that.
            if( timePassed > duration ) { 
                m_Done = true; 
            } 
        } 
    } 
} 
