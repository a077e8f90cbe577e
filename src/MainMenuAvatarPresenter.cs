/*
 * Each frame until it is loaded, waits for the closet service. It then has the AvatarModel on its
 * parent load the saved config, copies that model's scale onto its first child, and sets IsLoaded,
 * which stops further polling. Its animation is always Idle.
 */
using UnityEngine;

public class MainMenuAvatarPresenter : AvatarPresenter, IPresenter
{
    public bool cycleAllAnimationsInEditor = false;

    private AvatarClosetModel Closet
    {
        get
        {
            return ServiceLocator.Get.GetService<AvatarClosetModel>();
        }
    }

    private void Update()
    {
        if (!this.IsLoaded)
        {
            AvatarModel avatarModel = this.transform.parent.GetComponent<AvatarModel>();
            if ( Closet.IsLoaded )
            {
                avatarModel.LoadConfiguration();
                this.transform.GetChild(0).transform.localScale = avatarModel.transform.localScale;
                this.IsLoaded = true;
            }
        }
    }

    protected override AvatarAnimation GetNextAnimation()
    {
        // Only idle for now...
        return AvatarAnimation.Idle;
    }
}
