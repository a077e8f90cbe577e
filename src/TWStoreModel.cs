/*
 * Combines the paid store, free store and song library models into the store's views of songs and
 * packs; each model is fetched from the service locator on every access. Loading runs in a fixed
 * order and stops at the first failure: server reachability, gold notes, paid store, free store,
 * then song library, each skipped if already loaded. Song lists built from several sources are
 * deduplicated by id, keeping the first occurrence. Pack purchases go through the store service,
 * with progress and results announced on the notification bus.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class TWStoreModel : AbstractCoLoadableModel, StoreModel
{
  public TWStoreModel()
  {
  }

  #region StoreModel implementation
  public StoreSubViewType ActiveSubview { get; set; }

  public SongPackModel SelectedSongPack { get; set; }

  public List<SongPackModel> SongPacks 
  {
    get { return PaidStoreModel.SongPacks; }
  }

  public List<SongModel> AllSongs
  {
    get 
    {
      // Walks the packs in order, so a song that appears in two packs is returned once, as the
      // instance from the earlier pack.
      List<SongModel> songs = new List<SongModel>();
      Dictionary<string, SongModel> uniqSongsById = new Dictionary<string, SongModel>();
      foreach (SongPackModel pack in SongPacks)
      {
        foreach (SongModel song in pack.Songs)
        {
          if (!uniqSongsById.ContainsKey(song.Id))
          {
            uniqSongsById[song.Id] = song;
            songs.Add(song);
          }
        }
      }

      return songs;
    }
  }

  /// <summary>
  /// Linear search that returns the first match across packs, or null when no pack holds the id.
  /// </summary>
  public SongModel GetSongById(string id)
  {
    foreach (SongPackModel pack in SongPacks)
    {
      foreach (SongModel song in pack.Songs)
      {
        if (id == song.Id)
        {
          return song;
        }
      }
    }

    return null;
  }
  
  public List<LibrarySongModel> PreloadedSongs
  {
    get { return SongLibraryModel.PreloadedSongs; }
  }
  
  public List<LibrarySongModel> LibrarySongs 
  {
    get { return SongLibraryModel.PlayableSongs; }
  }
  
  public List<SongModel> FreeSongs
  {
    get { return FreeStoreModel.Songs; }
  }
  
  public List<SongModel> FreeSongsNotOwned
  {
    get
    {
      // Works on a copy so the free store's own list is untouched. Removing from the end keeps the
      // remaining indices valid, e.g. owned songs at 1 and 3 of 4 are removed as 3, then 1.
      var freeSongs = new List<SongModel>(FreeSongs);
      for (var i = freeSongs.Count - 1; i >= 0; i--)
      {
        if (freeSongs[i].IsOwned)
          freeSongs.RemoveAt(i);
      }
      return freeSongs;
    }
  }
    
  public List<SongModel> StoreLibrarySongs 
  {
    get 
    { 
      // Priority order is preloaded songs, then library songs, then songs from owned packs, then
      // owned free songs. When an id repeats, the earlier source's instance is kept.
      List<SongModel> songs = new List<SongModel>();
      Dictionary<string, SongModel> uniqSongsById = new Dictionary<string, SongModel>();
      
      foreach (SongModel song in PreloadedSongs) 
      {
        if (!uniqSongsById.ContainsKey(song.Id))
        {
          uniqSongsById[song.Id] = song;
          songs.Add(song);
        }
      }
            
      foreach (SongModel song in LibrarySongs) 
      {
        if (!uniqSongsById.ContainsKey(song.Id))
        {
          uniqSongsById[song.Id] = song;
          songs.Add(song);
        }
      }
      
      foreach (SongPackModel pack in SongPacks) 
      {
        if (pack.IsOwned) 
        {
          foreach (SongModel song in pack.Songs) 
          {
            if (!uniqSongsById.ContainsKey(song.Id)) 
            {
              uniqSongsById[song.Id] = song;
              songs.Add(song);
            }
          }
        }
      }
      
      foreach (SongModel song in FreeSongs) 
      {
        if (song.IsOwned) 
        {
          if (!uniqSongsById.ContainsKey(song.Id))
          {
            uniqSongsById[song.Id] = song;
            songs.Add(song);
          }
        }
      }

      return songs;
    }
  }
  
  public SongPackModel GetSongPackById(string id)
  {
    List<SongPackModel> songPacks = PaidStoreModel.SongPacks;
    // Returns null instead of throwing when the paid store has no list.
    if (songPacks == null) return null;
    
    foreach (SongPackModel pack in songPacks)
    {
      // Equals is called on each pack's id, which is non-null because the pack mapper rejects
      // packs without one.
      if (pack.Id.Equals(id))
      {
        return pack;
      }
    }

    return null;
  }

  #endregion
  
  // ---------------------------------------------------------------------------
  // AbstractCoLoadableModel
  // ---------------------------------------------------------------------------
  protected override IEnumerator DoLoadCoroutine()
  {
    Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadCoroutine() - Loading store.");
    NetworkAccessModel networkAccess = ServiceLocator.Get.GetService<NetworkAccessModel>();

    // A failed reachability check fails the whole load before any sub-model is touched.
    if (!networkAccess.CheckAndUpdateLLServerReachability())
    {
      LoadFail(ErrorType.NETWORK, "No Connection");
      yield break;
    }
    
    MyGoldNotesModel gn = ServiceLocator.Get.GetService<MyGoldNotesModel>();
    // Gold notes must be loaded before the store, and their failure is copied onto this model.
    if (!gn.IsLoaded)
    {
      yield return StartCoroutine(gn.LoadCoroutine());
      if (gn.IsError)
      {
        LoadFail(gn.ErrorType, gn.ErrorMessage);
        yield break;
      }
    }
    
    // paid store
    yield return StartCoroutine(LoadPaidStore());
    
    // The helpers record failures through LoadFail rather than returning a result, so IsError is
    // checked after each step.
    if (IsError)
    {
      yield break;
    }
    
    // free store
    yield return StartCoroutine(LoadFreeStore());
        
    if (IsError)
    {
      yield break;
    }
    
    // song library
    yield return StartCoroutine(LoadSongLibrary());
    
    if (IsError)
    {
      yield break;  
    }

    LoadSuccess();
  }
    
  private IEnumerator LoadPaidStore()
  {
    // A paid store that is already loaded is reused, not refreshed.
    if (!PaidStoreModel.IsLoaded)
    {
      yield return StartCoroutine(PaidStoreModel.LoadCoroutine());
      if (PaidStoreModel.IsError)
      {
        LoadFail(PaidStoreModel.ErrorType, PaidStoreModel.ErrorMessage);
      }
    }
  }
 
  
  private IEnumerator LoadFreeStore()
  {
    if (!FreeStoreModel.IsLoaded)
    {
      yield return StartCoroutine(FreeStoreModel.LoadCoroutine());
      if (FreeStoreModel.IsError)
      {
        LoadFail(FreeStoreModel.ErrorType, FreeStoreModel.ErrorMessage);
      }
    }
  }
  

  private IEnumerator LoadSongLibrary()
  {
    if (!SongLibraryModel.IsLoaded)
    {
      yield return StartCoroutine(SongLibraryModel.LoadCoroutine());
      if (SongLibraryModel.IsError)
      {
        LoadFail(SongLibraryModel.ErrorType, SongLibraryModel.ErrorMessage);
        yield break;
      }
    }
  }  
  
  // ---------------------------------------------------------------------------
  // purchase
  // ---------------------------------------------------------------------------  
    public void PurchasePack(string packId)
  {
    // If the store is not loaded, the purchase is refused at once with a failure notification of
    // type NONE, and no request is sent.
    if (!IsLoaded) 
    {
      NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, new PurchaseVerificationError(ErrorType.NONE, "Purchase failed (store not loaded)"));
      return;
    }
    
    var storeService = ServiceLocator.Get.GetService<StoreService>();
    PurchaseRequest req = storeService.PurchasePack(AccountModel.UUID, packId);
    StartCoroutine(ExecutePurchaseRequest(packId, req));
  }
  
  /// <summary>
  /// Unlike GetSongById, this loop does not stop at a match, so the last pack containing the song
  /// is returned.
  /// </summary>
  public SongPackModel GetSongPackFromSongID(string songId)
  {
    SongPackModel songPackModel = null;
    foreach (SongPackModel s in SongPacks)
    {
      foreach (SongModel model in s.Songs)
      {
        if (model.Id == songId)
        {
          songPackModel = s;
        }
      }
    }
    return songPackModel;
  }
  
    /**
     * This function searches through the songpacks to find another one with the same artist
     * if it doesn't find one then it returns null
     * */
  public SongPackModel GetAnotherSongPackByThisArtist(SongPackModel thisSongPack)
  {
    SongPackModel anotherSongPackModel = null;
    foreach(SongPackModel otherSongPack in SongPacks)
    {
      if(!otherSongPack.IsFree && otherSongPack != thisSongPack)
      {
        foreach(SongModel otherPackSong in otherSongPack.Songs)
        {
          // Throws if thisSongPack has no songs. The pack passed in is skipped, and the last
          // matching pack wins.
          if(otherPackSong.Artist == thisSongPack.Songs[0].Artist)  //only the artist of the first song is compared, most packs have a single artist
          {
            anotherSongPackModel = otherSongPack;
          }
        }
      }
    }
    return anotherSongPackModel;
  }

  private IEnumerator ExecutePurchaseRequest(string packId, PurchaseRequest req) {
    // Listeners are told the purchase is being verified before the request runs.
    NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_VERIFICATION_REQUEST, packId);
    yield return StartCoroutine(req.Execute(this));
    
    // Success depends only on the parsed purchased flag. A network or parse failure leaves it
    // false and goes to the failure branch with the request's error.
    if (req.Succcess) 
    {
      NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_VERIFICATION_SUCCESS);
      
      // -1 means the response gave no usable credit value, so the gold notes balance is left
      // unchanged.
      if (req.GoldNotesAfter != -1) 
      {
        // update gn qty
        ServiceLocator.Get.GetService<MyGoldNotesModel>().UpdateQty(req.GoldNotesAfter, true);
      }
      
      SongPackModel pack = GetSongPackById(packId);
      
      // Ownership is set locally on the pack and on each of its songs, and songs not yet
      // downloaded start downloading, all before the completion notification is sent.
      pack.IsOwned = true;
      
      foreach (SongModel song in pack.Songs) 
      {
        song.IsOwned = true;
        
        if (song.DownloadState != DownloadState.DOWNLOADED)
        {
          song.DownloadSong();
        }
      }
      
      NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST);
    }
    else 
    {
      NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, new PurchaseVerificationError(req.ErrorType, req.Error));
    }
  }
    
  /// <summary>
  /// Unloading keeps all store data; nothing is cleared.
  /// </summary>
  protected override void DoUnload()
  {
    // noop
  }

  private AccountModel AccountModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<AccountModel>(); 
    }
  }

  private SongLibraryModel SongLibraryModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<SongLibraryModel>(); 
    }
  }
  
  private PaidStoreModel PaidStoreModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<PaidStoreModel>(); 
    }
  }
  
  private FreeStoreModel FreeStoreModel
  {
    get 
    { 
      return ServiceLocator.Get.GetService<FreeStoreModel>(); 
    }
  }
  
}  
