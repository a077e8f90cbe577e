/*
 * Maps one song element into a song object. The element name is passed in, so the same mapper
 * serves both free_item entries in the free store and pack_item entries inside paid packs. Fields
 * are filled from the text of each closing tag, and a song is accepted only if validation passes.
 */
using Mono.Xml;

using UnityEngine;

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
public class SongXmlObjectMapper : GenericMonoXmlObjectMapper<SongModel>
{
  private const string ELEM_STREAMING_SAMPLE_URL = "streaming_sample_url";
  private const string ELEM_PACK = "pack";
  private const string ELEM_PACK_ITEM = "pack_item";
  private const string ELEM_ARTIST_NAME = "artist_name";
  private const string ELEM_PACK_NAME = "pack_name";
  private const string ELEM_SONG_NAME = "song_name";
  private const string ELEM_CREDIT = "credit";
  private const string ELEM_SONG_ID = "song_id";
  private const string ELEM_IMAGE_URL = "image_url";
  private const string ELEM_RANK = "rank";
  private const string ELEM_RELEASE_DATE = "release_date";
  private const string ELEM_ACTIVE = "active";
  private const string ELEM_OWNED = "owned";
  
  public SongXmlObjectMapper(string elemName) : base(elemName)
  {
  }
  
  /// <summary>
  /// Must be called before mapping each song; the pack mapper does so for every pack_item, so
  /// fields never carry over from one song to the next.
  /// </summary>
  public override void Reset()
  {
    CurMappedObject = new TWSongModel();
  }
  
  /// <summary>
  /// Songs without a title or marked inactive are rejected, and the first rule that fails is
  /// reported in error.
  /// </summary>
  public override bool IsMappedObectValid(out string error)
  {
    error = null;
      
    if (!base.IsMappedObectValid(out error)) return false;

    SongModel val = CurMappedObject;
      
    if (val == null)
    {
      error = "Song is null";
      return false;
    }
      
    if (val.Title == null)
    {
      error = "Song title is null";
      return false;
    }
      
    if (!val.IsSongActive)
    {
      error = "Song is inactive";
      return false;
    }
      
    return true;
  }

  /// <summary>
  /// Only text content is read, when each element closes. Attributes are not used, and unrecognised
  /// elements are ignored.
  /// </summary>
  protected override void DoSelfOnEndElement(string name)
  {
    TWSongModel song = CurMappedObject as TWSongModel;
      
    if (name == ELEM_ARTIST_NAME)
    {
      song.Artist = GetElementContent();
    }
    else if (name == ELEM_SONG_NAME)
    {
      song.Title = GetElementContent();
    }
    else if (name == ELEM_SONG_ID)
    {
      song.Id = GetElementContent();
    }
    else if (name == ELEM_STREAMING_SAMPLE_URL)
    {
      song.StreamingSampleUrl = GetElementContent();
    }
    else if (name == ELEM_IMAGE_URL)
    {
      song.ThumbnailImageUrl = GetElementContent();
    }
    else if (name == ELEM_OWNED)
    {
      song.IsOwned = TWUtils.ParseBool(GetElementContent());
    }
    else if (name == ELEM_RANK)
    {
      song.Rank = TWUtils.ParseInt(GetElementContent(), -1);
    }
    else if (name == ELEM_ACTIVE)
    {
      // Active is parsed with true as its fallback argument, unlike the pack mapper's active flag.
      song.IsSongActive = TWUtils.ParseBool(GetElementContent(), true); 
    }
  }
}
