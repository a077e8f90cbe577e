/// <summary>
/// Venue selection screen view with no members beyond its base.
/// </summary>
public class VenueSelectionView : SongMgmtScreenViewBase 
{
}
