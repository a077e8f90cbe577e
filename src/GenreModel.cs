/// <summary>
/// Holds a genre's display name and id, along with a fixed list of seven genres. Equality and
/// hashing use only the id. A genre can dispatch itself as a filter notification or wrap itself in
/// a song-pack filter.
/// </summary>
public class GenreModel : Model {

  public GenreModel(string name, string id) {
    GenreName = name;
    GenreId = id;
  }

  public static GenreModel[] GENRES = new GenreModel[] {
    new GenreModel("Rock", "rock"),
    new GenreModel("Alt", "alt"),
    new GenreModel("Pop", "pop"),
    new GenreModel("Hip Hop", "hip_hop"),
    new GenreModel("Classic", "classic"),
    new GenreModel("World", "world"),
    new GenreModel("Other", "other")
  };

  public string GenreName { get; set; }
  public string GenreId { get; set; }

  public override bool Equals(object o) {
    if (o == this) {
      return true;
    }
    if (!(o is GenreModel)) {
      return false;
    }
    // Names are ignored, so new GenreModel("Rock Music", "rock") equals GENRES[0].
    return (o as GenreModel).GenreId == this.GenreId;
  }

  public override int GetHashCode() {
    return GenreId.GetHashCode();
  }

  public void FilterByGenre() {
    NotificationBus.Get.Dispatch(GenreNotifications.FILTER, this);
  }

  public Filter<SongPackModel> AsSongPackFilter() {
    return new SongPackGenreFilter(this);
  }
}
