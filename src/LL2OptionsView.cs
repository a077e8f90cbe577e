/*
 * Options screen view: nine placements set in the scene, each exposed through a property that
 * returns its managed label or button, so the presenter works with the widgets directly.
 */
using UnityEngine;

public class LL2OptionsView : SongMgmtScreenViewBase {
    
    public LLLabelPlacement m_headerLabel;
    public LLButtonPlacement m_profileButton;
    public LLButtonPlacement m_libraryButton;
    /// <summary>
    /// The field is spelled m_launguagesButton while its property is LanguagesButton. Renaming a
    /// serialized Unity field drops the reference stored in the scene.
    /// </summary>
    public LLButtonPlacement m_launguagesButton;
    public LLButtonPlacement m_highScoresButton;
    public LLButtonPlacement m_aboutButton;
    public LLButtonPlacement m_transAccountButton;
    public LLButtonPlacement m_faqButton;
    public LLButtonPlacement m_howToPlayButton;
    
    public SpriteText HeaderLabel { get { return m_headerLabel.ManagedObject; } }
    public UIButton ProfileButton { get { return m_profileButton.ManagedObject; } }
    public UIButton LibraryButton { get { return m_libraryButton.ManagedObject; } }
    public UIButton LanguagesButton { get { return m_launguagesButton.ManagedObject; } }
    public UIButton HighScoresButton { get { return m_highScoresButton.ManagedObject; } }
    public UIButton AboutButton { get { return m_aboutButton.ManagedObject; } }
    public UIButton TransAccountButton{ get { return m_transAccountButton.ManagedObject; } }
    public UIButton FAQButton { get { return m_faqButton.ManagedObject; } }
    public UIButton HowToPlayButton { get { return m_howToPlayButton.ManagedObject; } } 
}
