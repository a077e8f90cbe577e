/*
 * Links an AvatarView to code that needs its body: AvatarBody reads and writes the view's body.
 * Whenever the view reports a finished animation, the presenter picks the next one. IsLoaded is a
 * plain flag that subclasses set and loaders poll.
 */
using System;
using UnityEngine;

public abstract class AvatarPresenter : MonoBehaviour
{
    public AvatarView avatarView;

    private bool m_avatarLoaded = false;

    public bool IsLoaded
    {
        get { return m_avatarLoaded; }
        set { this.m_avatarLoaded = value; }
    }
    
    private void Awake()
    {
        avatarView.AvatarAnimationFinished += OnAvatarAnimationFinished;
    }

    public AvatarBody AvatarBody
    {
        get
        {
            return avatarView.Body;
        }
        set 
        {
            avatarView.Body = value;
        }
    }

    void OnAvatarAnimationFinished(AvatarView avatar)
    {
        avatar.AvatarAnimation = GetNextAnimation();
    }

    protected virtual AvatarAnimation GetNextAnimation()
    {
        AvatarAnimation[] values = (AvatarAnimation[])Enum.GetValues(typeof(AvatarAnimation));
       
        // Random.value can return 1, which gives Length, so the clamp keeps the index in range.
        // With four animations, 1.0 gives 4, clamped to 3.
        int next = Mathf.FloorToInt(values.Length * UnityEngine.Random.value);
        next = Mathf.Clamp(next, 0, values.Length - 1);

        return values[next];
    }
}
