using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Represents a view that shows a banner ad.
/// </summary>
public class LL2FullCellAdCellPresenter : MBGenericViewComponentPresenter<AdDataModel, LL2FullCellAdCellView>
{
    /// <summary>
    /// Fetched again on every access, so a click uses whatever banner the ad manager holds at that
    /// moment.
    /// </summary>
    public override AdDataModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<AdManagerModel>().GetBannerAd();
        }
    }

    public override void Bind()
    {
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.BANNER_AD_LOADED, BannerLoaded);
        // Asks for a new banner; the texture arrives later through BANNER_AD_LOADED.
        ServiceLocator.Get.GetService<AdManagerModel>().ChangeBanner();
        m_view.Button.SetValueChangedDelegate(OnBannerClick);
    }

    public override void Go()
    {
    }

    public override void Unbind()
    {
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.BANNER_AD_LOADED, BannerLoaded);
        m_view.Button.SetValueChangedDelegate(null);
        m_view.Delete();
    }

    private void OnBannerClick(IUIObject o)
    {
        String adURL = Model.AdUrl;
        // Short URLs become "-0000", so the Substring below always has four characters to take.
        if(adURL.Length < 4)
        {
            Debug.LogWarning("[" + Time.time + "] - " + GetType() + "::OnBannerClick AdDataModel is empty.");
            adURL = "-0000";
        }

        //if the ad url is a song pack id goto the pack details
        string packId = adURL.Substring(adURL.Length-4,4);

        //get the list of song packs
        List<SongPackModel> songPackModels = ServiceLocator.Get.GetService<StoreModel>().SongPacks;
        if(songPackModels == null || songPackModels.Count==0)
        {
            Debug.LogWarning("[" + Time.time + "] - " + GetType() + "::OnBannerClick no soung packs were found.");
            return;
        }

        //find the song pack for the string
        int packIndex = -1;
        // Setting i to Count ends the loop at the first match.
        for(int i=0; i < songPackModels.Count; i++)
        {
            if(songPackModels[i].Id == packId)
            {
                packIndex = i;
                i = songPackModels.Count;
            }
        }

        //fall back to a random song pack when none matches
        if(packIndex == -1)
        {
            Debug.LogWarning("[" + Time.time + "] - " + GetType() + "::OnBannerClick Error could not find song pack id - " + packId + " Using random.");
            // Range with ints excludes the upper bound, so any index from 0 to Count-1 can come
            // out.
            packIndex = UnityEngine.Random.Range(0, songPackModels.Count);
        }

        ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = songPackModels[packIndex];
        ServiceLocator.Get.GetService<AppController>().GoToPlace(PackDetailsScreen.PLACE);
    }

    private void BannerLoaded(Notification n)
    {
        // put new banner map
        m_view.AdContent.UpdateTexture(n.Body as Texture2D);
    }
}
