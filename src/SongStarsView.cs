/// <summary>
/// View that shows a given number of stars.
/// </summary>
public interface SongStarsView: View {    
    void ShowStars (int nStars);
}
