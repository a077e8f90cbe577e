/*
 * Owns a tap gesture's sprite, taken from the SpritePool given to SetTapFactory. The sprite is
 * made lazily, on Update (which also runs in the editor) or when TapSprite is read. This happens
 * only if there is no sprite yet and a pool is set. DeleteGestureView deletes the sprite and
 * clears the field, so the next init takes a new one. Presenter adds a DLTapGesturePresenter
 * component when the base has none.
 */
using UnityEngine;

/// <summary>
/// A view and factory for a tap gesture.
/// </summary>
[ExecuteInEditMode]
public class DLTapGestureView : MBView, DLGestureView {
  private UIButton m_button;
  public override Presenter Presenter {
    get {
      Presenter p = base.Presenter;
      if (p == null) {
        p = m_presenter = gameObject.AddComponent<DLTapGesturePresenter>();
      }
      return p;
    }
  }

  public DLGesturePresenter GesturePresenter {
    get { return Presenter as DLGesturePresenter; }
  }
  
  private PoolableSprite m_tapSprite;

  public PackedSprite TapSprite {
    get {
      InitGestureView();
      return m_tapSprite;
    }
  }

  private SpritePool m_tapFactory;

  public void SetTapFactory(SpritePool s) {
    m_tapFactory = s;
  }

  private void Update() {
    InitGestureView();
  }

  public void InitGestureView() {
    // Until a factory is set, TapSprite returns null.
    if (m_tapSprite == null && m_tapFactory != null) {
      m_tapSprite = m_tapFactory.GetInstance();
      m_tapSprite.transform.parent = transform;
      m_tapSprite.transform.localPosition = Vector3.zero;
      m_tapSprite.transform.localScale = Vector3.one;
    }
  }
  
  
  public void DeleteGestureView() {
    if (m_tapSprite != null) {
      m_tapSprite.Delete();
      m_tapSprite = null;
    }
  }
}
