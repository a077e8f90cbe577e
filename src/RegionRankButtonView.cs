/*
 * Exposes the rank button and its region-name and rank labels, which are editor-assigned public
 * fields, through read-only properties; Reset does nothing and PresenterIsParent reports true.
 */
using UnityEngine;

public class RegionRankButtonView : MBView {

  public UIButton m_button;
  public SpriteText m_regionNameLabel;
  public SpriteText m_rankLabel;

  public UIButton Button {
    get {
      return m_button;
    }
  }

  public SpriteText RegionNameLabel {
    get {
      return m_regionNameLabel;
    }
  }

  public SpriteText RankLabel {
    get {
      return m_rankLabel;
    }
  }

  public override void Reset() {}
  protected override bool PresenterIsParent { get { return true; } }
}
