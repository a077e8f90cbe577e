/*
 * Sets up an avatar from the AvatarModel on its parent transform, either on Start when
 * m_initOnStart is set or through an explicit Init call, and always asks for the idle animation.
 */
using JetpackUnity;
using UnityEngine;

public class DLGameAvatarPresenter : AvatarPresenter, IPresenter {
    public bool m_initOnStart;

    void Start() {
        if (m_initOnStart) {
            Init();
        }
    }

    public void Init() {
        AvatarModel model = transform.parent.GetComponent<AvatarModel>();
        model.InitAvatar();
        model.LoadConfiguration();
        avatarView.transform.localScale = model.transform.localScale;
    }

    protected override AvatarAnimation GetNextAnimation() {
        return AvatarAnimation.Idle;
    }
}
