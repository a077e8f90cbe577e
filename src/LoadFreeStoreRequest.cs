using System.Collections.Generic;

using Mono.Xml;

using UnityEngine;

//<free_items>
  //<free_item>
    //<song_id>
      //17904212259147
    //</song_id>
    //<song_name>
      //Do Not Stop
    //</song_name>
    //<amazon_asin>
      //B00LTBC56C
    //</amazon_asin>
    //<release_date>
      //
    //</release_date>
    //<active>
      //1
    //</active>
    //<itunes_song_url>
      //https://itunes.apple.com/us/album/do-not-stop/id815936520?i=815937162&uo=4
    //</itunes_song_url>
  //</free_item>
//</free_items>

public class LoadFreeStoreRequest : TWMonoXmlObjectServiceRequest<List<SongModel>>
{
  private const string ELEM_FREE_ITEM = "free_item";
  
  /// <summary>
  /// Each free_item element maps to one SongModel; items that fail validation are left out of the
  /// list.
  /// </summary>
  public LoadFreeStoreRequest(ServiceRequestContent req) : base(req)
  {
    var songMapper = new SongXmlObjectMapper(ELEM_FREE_ITEM);
    var songListMapper = new GenericMonoXmlListMapper<SongModel>(songMapper);
    
    SetMapper(songListMapper);
  }
  
  /// <summary>
  /// Never returns null: an empty list stands in when nothing was mapped.
  /// </summary>
  public List<SongModel> Songs
  {
    get 
    { 
      var ret = MappedObject;
      return ret != null ? ret : new List<SongModel>();
    }
  }
}
