/// <summary>
/// Song results view that routes the base class's title, artist and score labels to its own
/// placement fields. It adds a next button, a song background sprite, and new-high-score and
/// difficulty labels. Every property returns its placement's ManagedObject, read on each access.
/// </summary>
public class LL2SongResultsView : SongResultsView
{


    #region LL2 - mask / LL2 - panels

    public LLLabelPlacement m_LL2TitleLabel;
    public LLLabelPlacement m_LL2ArtistAndDifficultyLabel;
    public LLLabelPlacement m_LL2ScoreLabel;
    public LLButtonPlacement m_nextButton;
    public LLSpritePlacement m_songBkg;

    public LLLabelPlacement m_LL2NewHighScoreLabel;

    public LLLabelPlacement m_LL2DifficultyLabel;
    


    /// <summary>
    /// Overridden so base code writing TitleLabel, ArtistAndDifficultyLabel or ScoreLabel lands on
    /// these placements.
    /// </summary>
    public override SpriteText TitleLabel 
    {
        get { return m_LL2TitleLabel.ManagedObject; }
    }

    public override SpriteText ArtistAndDifficultyLabel 
    {
        get { return  m_LL2ArtistAndDifficultyLabel.ManagedObject; }
    }

    public override SpriteText ScoreLabel 
    {
        get { return m_LL2ScoreLabel.ManagedObject; }
    }

    /// <summary>
    /// Present only on this subclass; callers must cast the view to reach it.
    /// </summary>
    public UIButton NextButton 
    {
        get { return m_nextButton.ManagedObject; }
    }

    public PackedSprite SongBkg
    {
        get { return  m_songBkg.ManagedObject; }
    }

    public SpriteText NewHighScoreLabel 
    {
        get { return m_LL2NewHighScoreLabel.ManagedObject; }
    }

    public SpriteText DifficultyLabel 
    {
        get { return m_LL2DifficultyLabel.ManagedObject; }
    }
    

  #endregion 
}
