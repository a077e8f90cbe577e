/*
 * Turns this object each frame toward the center of the target avatar's body without changing its
 * position.
 */
using UnityEngine; 
 
public class DLCameraFollow : MonoBehaviour { 
    public AvatarModel m_target; 
    public float m_speed = 0.1f; 
     
    private Transform m_thisTransform; 
     
    private Vector3 m_velocity = Vector3.zero; 
     
    private void Start() { 
        m_thisTransform = transform; 
    } 
     
    private void Update() { 
        Transform bodyCenter = m_target.Body.Center;    
        Quaternion lookAtRotation = Quaternion.LookRotation(bodyCenter.position - m_thisTransform.position); 
        // With the default m_speed of 0.1, each frame covers a tenth of the remaining rotation, so
        // the turn eases in as the camera closes on the target direction.
        m_thisTransform.rotation = Quaternion.Lerp(m_thisTransform.rotation, lookAtRotation, m_speed); 
         
        Debug.DrawLine(m_thisTransform.position, bodyCenter.transform.position); 
    } 
     
} 
