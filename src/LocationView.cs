/// <summary>
/// Holds the location screen's three child views and its Recents and Forget buttons. The child
/// views are returned as they are, so LocationPresenter can reach their presenters. The two button
/// placements are unwrapped to their managed UIButton.
/// </summary>
public class LocationView : SongMgmtScreenViewBase
{
    public CurrentLocationView m_currentLocationView;
    public GPSFindLocationButtonView m_gpsFindLocationButtonView;
    public GuessLocationButtonView m_guessLocationButtonView;
    public LLButtonPlacement m_recentsButton;
    public LLButtonPlacement m_forgetButton;

    public CurrentLocationView CurrentLocationView
    {
        get
        {
            return m_currentLocationView;
        }
    }

    public GPSFindLocationButtonView GPSFindLocationButtonView
    {
        get
        {
            return m_gpsFindLocationButtonView;
        }
    }

    public GuessLocationButtonView GuessLocationButtonView
    {
        get
        {
            return m_guessLocationButtonView;
        }
    }

    public UIButton RecentsButton
    {
        get
        {
            return m_recentsButton.ManagedObject;
        }
    }

    public UIButton ForgetButton
    {
        get
        {
            return m_forgetButton.ManagedObject;
        }
    }
}
