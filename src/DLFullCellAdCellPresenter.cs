/*
 * Presents the banner ad cell: binding listens for loaded banner textures and asks the ad manager
 * to change the banner, and a click opens the pack details screen for the song pack named at the
 * end of the ad's URL. Model is fetched from the ad manager on every access.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLFullCellAdCellPresenter : MBGenericViewComponentPresenter<AdDataModel, DLFullCellAdCellView>
{
    public override AdDataModel Model
    {
        get { return ServiceLocator.Get.GetService<AdManagerModel>().GetBannerAd(); }
    }

    public override void Bind()
    {
        NotificationBus.Get.RegisterListener(LLNotifications.BANNER_AD_LOADED, BannerLoaded);
        ServiceLocator.Get.GetService<AdManagerModel>().ChangeBanner();
        m_view.Button.SetValueChangedDelegate(OnBannerClick);
    }

    public override void Go()
    {
    }

    public override void Unbind()
    {
        NotificationBus.Get.RemoveListener(LLNotifications.BANNER_AD_LOADED, BannerLoaded);
        m_view.Button.SetValueChangedDelegate(null);
        m_view.Delete();
    }

    private void OnBannerClick(IUIObject o)
    {
        string adUrl = Model.AdUrl;
        // The pack id is the last four characters of the URL; e.g. a URL ending in "0123" looks up
        // pack "0123".
        string songPackId = adUrl.Substring(adUrl.Length - 4, 4);
        List<SongPackModel> songPackItems = ServiceLocator.Get.GetService<StoreModel>().SongPacks;
        
        if (songPackItems == null || songPackItems.Count == 0)
        {
            Debug.Log("[" + Time.time + "] - " + this.GetType() + "::OnBannerClick no soung packs were found.");
            // With no packs, a store reload is requested and the click does nothing else.
            ServiceLocator.Get.GetService<StoreModel>().Reload();
            return;
        }

        int i = -1;

        for (int x = 0; x < songPackItems.Count; x++)
        {
            if (songPackItems[x].Id == songPackId)
            {
                i = x;
                // Setting x to the count ends the loop at the first match.
                x = songPackItems.Count;
            }
        }

        // An id not found among the packs falls back to a randomly chosen pack.
        if (i == -1)
        {
            Debug.LogError("[" + Time.time + "] - " + this.GetType() + "::OnBannerClick Error could not find song pack id - " + songPackId + " Using random.");
            i = Random.Range(0, songPackItems.Count - 1);
        }
        
        ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = songPackItems[i];
        ServiceLocator.Get.GetService<AppController>().GoToPlace(PackDetailsScreen.PLACE);
    }
    
    private void BannerLoaded(Notification n)
    {
        // The notification body is used as the ad texture.
        m_view.AdContent.UpdateTexture(n.Body as Texture2D);
    }
}
