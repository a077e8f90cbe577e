/// <summary>
/// Filters SongPack models by genre.
/// </summary>
public class SongPackGenreFilter : Filter<SongPackModel>
{
    private GenreModel m_genre;

    public SongPackGenreFilter(GenreModel genre)
    {
        m_genre = genre;
    }

    public bool Accept(SongPackModel songPack)
    {
        // GenreID is one-based, so a pack with GenreID 1 maps to GENRES[0]. An ID of 0, or one
        // above the table size, throws.
        GenreModel g = GenreModel.GENRES[songPack.GenreID - 1];

        return m_genre.Equals(g);
    }
}
