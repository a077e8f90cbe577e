/*
 * Parses the paid-store XML into a list of song packs. The request sets a list mapper whose
 * per-pack mapper reads pack fields directly and hands each pack_item subtree to a nested song
 * mapper, which collects the songs. After parsing, packs are numbered by their order in the
 * response.
 */
using System;
using System.Collections.Generic;

using Mono.Xml;

using UnityEngine;

//<paid_stores>
  //<pack id="3334067197383">
    //<pack_name>Warren Buffett Songs</pack_name>
    //<release_date>2005-09-10 00:00:00.000</release_date>
    //<active>1</active>
    //<credit>180</credit>
    //<amazon_asin>B009H2ENP4</amazon_asin>
    //<owned>0</owned>
    //<pack_item>
      //<pack_name>Warren Buffett Songs</pack_name>
      //<song_name>Butterley Zippered Flutterby</song_name>
      //<artist_name>Elizabeth Cotton</artist_name>
      //<song_id>1253004355056</song_id>
      //<image_url></image_url>
      //<streaming_sample_url></streaming_sample_url>
      //<amazon_asin>B009GZYCIK</amazon_asin>
      //<active>1</active>
      //<rank>1</rank>
      //<itunes_song_url></itunes_song_url>
    //</pack_item>
  //</pack>
//</paid_stores>
public class LoadPaidStoreRequest : TWMonoXmlObjectServiceRequest<List<SongPackModel>>
{
  private const string ELEM_PACK = "pack";
  private const string ELEM_PACK_ITEM = "pack_item";
  private const string ELEM_PACK_NAME = "pack_name";
  private const string ELEM_CREDIT = "credit";
  private const string ELEM_RELEASE_DATE = "release_date";
  private const string ELEM_ACTIVE = "active";
  private const string ELEM_OWNED = "owned";
  private const string ELEM_GENRE_ID = "genre_id";
  
  private static string ATTR_ID = "id";
  
  public LoadPaidStoreRequest(ServiceRequestContent req) : base(req)
  {
    var packMapper = new SongPackXmlObjectMapper(ELEM_PACK);
    var packListMapper = new GenericMonoXmlListMapper<SongPackModel>(packMapper);
    
    SetMapper(packListMapper);
  }
  
  /// <summary>
  /// Never returns null: an unparsed or failed response gives a fresh empty list, so callers can
  /// iterate without checking.
  /// </summary>
  public List<SongPackModel> SongPacks
  {
    get 
    { 
      var ret = MappedObject;
      return ret != null ? ret : new List<SongPackModel>();
    }
  }
  
   protected override void HandleResponse(ServiceRequestContent req)
  {
    // Ranks are set only after the base class has parsed the body and stored MappedObject; before
    // that it is still null.
    base.HandleResponse(req);
    SetPackRanks(MappedObject);
  }

  /// <summary>
  /// Assigns 1-based ranks in response order, e.g. three packs get ranks 1, 2 and 3. A null list,
  /// as left by a failed parse, is skipped.
  /// </summary>
  private void SetPackRanks(List<SongPackModel> packs)
  {
    if (packs != null){
      for (int i=0; i<packs.Count; i++){
        packs[i].Rank = i+1;
      }
    }
  }

  internal class SongPackXmlObjectMapper : GenericMonoXmlObjectMapper<SongPackModel>
  {
    private SongXmlObjectMapper m_packItemMapper;
  
    public SongPackXmlObjectMapper(string elemName) : base(elemName)
    {
      m_packItemMapper = new SongXmlObjectMapper(ELEM_PACK_ITEM);
    }
    
    public override void Reset()
    {
      CurMappedObject = new TWSongPackModel();
    }
    
    /// <summary>
    /// A pack is kept only if the base check passes and it has an id, is active, has a SongQty of
    /// at least 1 and has a name. The first rule that fails sets error.
    /// </summary>
    public override bool IsMappedObectValid(out string error)
    {
      error = null;
      
      if (!base.IsMappedObectValid(out error)) return false;

      SongPackModel val = CurMappedObject;
      
      if (val == null)
      {
        error = "Pack is null";
        return false;
      }
      
      if (val.Id == null)
      {
        error = "Pack id is null";
        return false;
      }
      
      if (!val.IsPackActive)
      {
        error = "Pack is inactive";
        return false;
      }
      
      if (val.SongQty < 1)
      {
        error = "Pack has no songs";
        return false;
      }
      
      if (val.PackName == null)
      {
        error = "Pack name is null";
        return false;
      }
      
      return true;
    }
    
    protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
    {
      // The pack id comes from the id attribute of the opening pack tag, not from a child element.
      if (name == ELEM_PACK)
      {
        ((TWSongPackModel) CurMappedObject).Id = attrs.GetValue(ATTR_ID);
      }
      else if (name == ELEM_PACK_ITEM)
      {
        // Each pack_item starts from a fresh song object, and the handlers are attached only for
        // this item so the nested mapper reports back to this pack.
        m_packItemMapper.Reset();
        m_packItemMapper.MappingSucceeded += OnPackItemMappingSucceeded;
        m_packItemMapper.MappingFailed += OnPackItemMappingFailed;

        // Hands the following parse events to the song mapper until one of the two callbacks below
        // returns control.
        ActivateHandlerWithElement(m_packItemMapper, name, attrs);
      }
    }


    
    protected override void DoSelfOnEndElement(string name)
    {
      // Child text is applied as each closing tag is seen, and unknown elements are ignored.
      // Credit and genre pass 0 as their fallback, and the release date passes the current time.
      TWSongPackModel pack = CurMappedObject as TWSongPackModel;
      
      if (name == ELEM_PACK_NAME)
      {
        pack.PackName = GetElementContent();
      }
      else if (name == ELEM_CREDIT)
      {
        pack.GoldNotesQty = TWUtils.ParseInt(GetElementContent(), 0);
      }
      else if (name == ELEM_OWNED)
      {
        pack.IsOwned = TWUtils.ParseBool(GetElementContent());
      }
      else if (name == ELEM_RELEASE_DATE)
      {
        pack.ReleaseDate = TWUtils.ParseDateTime(GetElementContent(), DateTime.Now);
      }
      else if (name == ELEM_ACTIVE)
      {
        pack.IsPackActive = TWUtils.ParseBool(GetElementContent());
      }
      else if (name == ELEM_GENRE_ID)
      {
        pack.GenreID = TWUtils.ParseInt(GetElementContent(), 0);
      }
    }
    
    /// <summary>
    /// Adds the song mapped from the finished pack_item to this pack, then makes this mapper the
    /// active handler again.
    /// </summary>
    private void OnPackItemMappingSucceeded(object sender, SongModel song)
    {
      TWSongPackModel pack = CurMappedObject as TWSongPackModel;
      pack.Songs.Add(song);
      
      AfterPackItem();
    }
    
    /// <summary>
    /// A bad pack item is logged and skipped rather than failing the whole pack.
    /// </summary>
    private void OnPackItemMappingFailed(object sender, string error)
    {
      Debug.LogWarning("[" + Time.time + "] " + GetType() + "::OnPackItemMappingFailure : error=" + error);
      AfterPackItem();
    }
    
    /// <summary>
    /// Unsubscribing matters because the next pack_item subscribes again. If the handlers were left
    /// attached they would stack, and each later song would be added more than once.
    /// </summary>
    private void AfterPackItem()
    {
      m_packItemMapper.MappingSucceeded -= OnPackItemMappingSucceeded;
      m_packItemMapper.MappingFailed -= OnPackItemMappingFailed;
      SetSelfActiveHandler();
    }
    
  }
}
