/*
 * A Unity view for one composite move board. It holds a frame view, attached through FrameWith,
 * that supplies the input area, dance grid and labels, plus the gesture views found among its
 * children. Its presenter is created on demand as a DLCompositeMovePresenter component. The
 * gesture array is cached, rescanned when a gesture is added, and torn down with the frame in
 * Delete before the base deletion runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLCompositeMoveView : ActivatableView, DLMoveView
{
    /// <summary>
    /// The layer of the move board's gesture objects.
    /// </summary>
    public static readonly int GESTURE_LAYER = DLGamePlayView.GESTURE_LAYER;

    private DLMoveBoardFrameView m_frame;
    private DLGestureView[] m_gestureViews;

    /// Warning: derived views _must_ call FrameWith, or fail.
    public override Presenter Presenter
    {
        get
        {
            Presenter pc = base.Presenter;
            if (pc == null)
            {
                // When the base has no presenter, one is added and stored so later reads reuse it.
                pc = m_presenter = gameObject.AddComponent<DLCompositeMovePresenter>();
            }
            return pc;
        }
    }

    public DLMovePresenter MovePresenter
    {
        get { return Presenter as DLMovePresenter; }
    }

    public void FrameWith(DLMoveBoardFrameView frame)
    {
        // Reparents the frame and resets its local transform so it sits exactly on this view.
        frame.transform.parent        = this.transform;
        frame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        frame.transform.localScale    = Vector3.one;
        frame.transform.localRotation = Quaternion.identity;

        m_frame = frame;
    }

    public void AddGesture<T>(T g) where T : MBView, DLGestureView
    {
        g.transform.parent = this.transform;
        // The rescan calls InitGestureView on every child gesture, including ones already present.
        m_gestureViews = FindGestures();
    }

    public override void Delete()
    {
        lock (this)
        {
            if (m_frame != null)
            {
                m_frame.Delete();
                m_frame = null;
            }

            // The cache is cleared before the gestures are deleted, so a later read of Gestures
            // rescans instead of returning deleted views.
            DLGestureView[] deadGestures = m_gestureViews;
            m_gestureViews = null;

            if (deadGestures != null)
            {
                foreach (DLGestureView dlgv in deadGestures)
                {
                    if (dlgv != null)
                    {
                        dlgv.DeleteGestureView();
                    }
                }
            }

            base.Delete();
        }
    }


    public DLGestureInputArea GestureInputArea
    {
        // This and the other frame-backed properties read m_frame, so FrameWith must have run
        // first.
        get { return m_frame.GestureInputArea; }
    }

    public DLDanceBoardGrid DanceBoardGrid
    {
        get { return m_frame.DanceBoardGrid; }
    }

    public DLGestureView[] Gestures
    {
        get
        {
            if (m_gestureViews == null)
            {
                m_gestureViews = FindGestures();
            }

            return m_gestureViews;
        }
    }

    public DLBeatText MoveLabel
    {
        get { return m_frame.MoveLabel; }
    }

    public DLBeatText CountdownLabel
    {
        get { return m_frame.CountdownLabel; }
    }


    public DLGestureView[] FindGestures()
    {
        lock (this)
        {
            List<DLGestureView> result = new List<DLGestureView>();

            // Unity's GetComponentsInChildren includes this object itself but skips inactive
            // children by default.
            Component[] cs = GetComponentsInChildren(typeof(DLGestureView));
            if (cs != null)
            {
                foreach (Component c in cs)
                {
                    DLGestureView gv = c as DLGestureView;
                    if (gv != null)
                    {
                        result.Add(gv);
                        gv.InitGestureView();
                    }
                }

                // The scan also refreshes the cache, so callers that ignore the return value still
                // update Gestures.
                m_gestureViews = result.ToArray();
            }

            return result.ToArray();
        }
    }

    Transform DLMoveView.transform
    {
        get { return this.transform; }
    }
}
