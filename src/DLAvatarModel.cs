/*
 * Forwards move and pause requests to the avatar body's animation; StartNewMove scales playback
 * speed against a 90 BPM base, so a 120 BPM song plays at 120/90, about 1.33 times normal speed.
 */
using UnityEngine; 
 
/// <summary> 
/// DL's implementation of the AvatarModel 
/// </summary> 
public class DLAvatarModel : AvatarModel { 
    private const    float    DEFAULT_ANIM_BPM    =    90; 
     
    public void StartNewMove(string perfectAnimation, float bpm) {        
        Body.PlayAnimation(perfectAnimation,bpm/DEFAULT_ANIM_BPM,true); 
    } 
     
    public void PauseAnimation() { 
        Body.PauseAnimation(); 
    } 
     
    public void ResumeAnimation() { 
        Body.ResumeAnimation(); 
    } 
} 
