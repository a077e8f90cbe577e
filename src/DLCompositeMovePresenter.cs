/*
 * Drives the on-screen board for one move through a small state machine keyed by DLMoveState.
 * On-deck shows it small at the upper right with input off. The countdown state shows the beat
 * count and slides and grows the board toward the active pose. Active shows it full size with
 * input on, and any other value falls to inactive. Go wires the input area's gesture events, sets
 * the labels, starts each gesture view's presenter with the matching model gesture, and enters
 * ON_DECK. After that, each UpdateForTime call lets the current state advance the model and either
 * switch state or refresh the display.
 */
using System;
using System.Linq;
using UnityEngine;

public class DLCompositeMovePresenter : MBGenericViewComponentPresenter<DLMoveModel, DLCompositeMoveView>, DLMovePresenter
{
    private DLMovePresenterScreenPosition m_screenPosition;
    private DLCompositeMovePresenterState m_state;
    public int GestureLayer { get; set; }

    /// <summary>
    /// One third of full size; it is both the on-deck pose and the starting point of the countdown
    /// interpolation toward ACTIVE_SCALE.
    /// </summary>
    private static readonly Vector3 ON_DECK_SCALE = Vector3.one / 3.0f;
    /// <summary>
    /// Start point of the countdown slide; ACTIVE_MOVE_POS below is its end point.
    /// </summary>
    private static readonly Vector3 ON_DECK_MOVE_POS = new Vector3(2.85f, 2.15f, 0.0f);

    private static readonly Vector3 ACTIVE_SCALE = Vector3.one;
    private static readonly Vector3 ACTIVE_MOVE_POS = new Vector3(0.0f, -0.75f, 0.0f);

    /// <summary>
    /// Nothing is wired here; Go subscribes the input events and Unbind removes them.
    /// </summary>
    public override void Bind()
    {
        // NO-OP
    }

    public DLMoveModel MoveModel
    {
        get { return Model; }
    }

    public DLMoveView MoveView
    {
        get { return View; }
    }

    /// <summary>
    /// Simply forwards to GoWith.
    /// </summary>
    public void InitWith(DLMoveModel m)
    {
        GoWith(m);
    }

    public override void Unbind()
    {
        // Stops coroutines before detaching handlers, so nothing started on this component keeps
        // running after unbinding.
        StopAllCoroutines();
        m_view.GestureInputArea.GestureStarted       -= OnGestureStarted;
        m_view.GestureInputArea.GestureCompleted     -= OnGestureCompleted;

        // Child gesture presenters were started in InitGestures, so they are unbound here too.
        foreach (DLGestureView gv in m_view.Gestures)
        {
            gv.Presenter.Unbind();
        }
    }

    public void UnbindAndDelete()
    {
        // Unbind must come first: the view's Delete nulls its frame, and Unbind reads
        // GestureInputArea through that frame.
        Unbind();
        View.Delete();
    }

    public override void Go()
    {
        Model.Init();
        m_view.GestureInputArea.GestureStarted       += OnGestureStarted;
        m_view.GestureInputArea.GestureCompleted     += OnGestureCompleted;

        // The countdown label stays hidden until the countdown state shows it.
        View.CountdownLabel.Hide(true);

        // A null move name blanks the label and skips positioning it on the beat.
        if (Model.MoveName != null)
        {
            m_view.MoveLabel.SetText(Model.MoveName);
            m_view.MoveLabel.DisplayAtPctOff(0.0f);
        }
        else
        {
            m_view.MoveLabel.SetText(string.Empty);
        }

        InitGestures();
        // With no state yet there is nothing to exit; passing false enters ON_DECK without
        // advancing the model.
        ChangeState(DLMoveState.ON_DECK, false);
    }

    private void InitGestures()
    {
        DLGestureView[] gestureViews = m_view.Gestures;

        // A count mismatch is only logged; the loop below stops at the shorter of the two, so
        // model gestures beyond the view count are left without a view.
        if (Model.Gestures.Length != gestureViews.Length)
        {
            Debug.LogError(string.Concat("Incompatible model and view: modelId=",
                        Model.MoveId, ", model-gesture-count=",
                        Model.Gestures.Length, ", presenter=",
                        name, ", num-presenters=", gestureViews.Length));
        }

        for (int i = 0; i < Model.Gestures.Length && i < gestureViews.Length; ++i)
        {
            // GestureLayer is copied only here, so set it before Go; ApplyToMoveGestures reads the
            // current value directly.
            gestureViews[i].GesturePresenter.GestureLayer = GestureLayer;

            // Yeah, typeof and checking types sucks - but the expediency
            // of this was too much to pass up...
            if (gestureViews[i].GesturePresenter is    DLTapGesturePresenter)
            {
                (gestureViews[i].GesturePresenter as DLTapGesturePresenter).GoWith(Model.Gestures[i] as DLTapGestureModel);
            }
            else if (gestureViews[i].GesturePresenter is DLSwipeGesturePresenter)
            {
                (gestureViews[i].GesturePresenter as DLSwipeGesturePresenter).GoWith(Model.Gestures[i] as DLSwipeGestureModel);
            }
            else
            {
                Debug.LogError(string.Concat("[", Time.time, "][", Model.MoveId, " - ", name, "]::Go() unknown gesture presenter type at view gesture[", i, "] type=", gestureViews[i].GetType()));
            }
        }
    }

    private void OnGestureStarted(object sender, DLGestureEventArgs args)
    {
        // Each started gesture gets an update handler until it completes, and the start itself is
        // applied at once so the first contact counts.
        args.Gesture.GestureUpdated += OnGestureUpdated;
        ApplyToMoveGestures(args.Gesture);
    }

    private void OnGestureCompleted(object sender, DLGestureEventArgs args)
    {
        args.Gesture.GestureUpdated -= OnGestureUpdated;
    }

    private void OnGestureUpdated(object sender, DLGestureEventArgs args)
    {
        ApplyToMoveGestures(args.Gesture);
    }

    private void ApplyToMoveGestures(DLGesture input)
    {
        // The mask has only bit GestureLayer set; for example, layer 8 gives 256, so only
        // colliders on that layer are hit.
        RaycastHit[] hits = input.RaycastAll(1 << GestureLayer);
        if (hits == null || hits.Length == 0)
        {
            return;
        }

        // Every hit is forwarded, so one input can reach several gesture presenters, or the same
        // one more than once if several of its colliders are hit.
        foreach (RaycastHit hit in hits)
        {
            DLGesturePresenter gp = GestureFor(hit);

            if (gp != null)
            {
                gp.OnGestureInput(input);
            }
        }
    }

    /// <summary>
    /// Checks the hit object's parent before the object itself, so a collider placed as a child of
    /// a gesture object resolves to that parent's presenter.
    /// </summary>
    private DLGesturePresenter GestureFor(RaycastHit hit)
    {
        System.Type desiredType = typeof(DLGesturePresenter);

        DLGesturePresenter ret = null;
        if (hit.transform.parent != null)
        {
            ret = hit.transform.parent.GetComponent(desiredType) as DLGesturePresenter;
        }

        if (ret == null)
        {
            ret = hit.transform.GetComponent(desiredType) as DLGesturePresenter;
        }

        return ret;
    }

    internal void ChangeState(DLMoveState state, bool andUpdate)
    {
        if (m_state != null)
        {
            // Asking for the current state does nothing: no exit, no re-enter and no update.
            if (m_state.MoveState == state)
            {
                return;
            }

            // The old state exits before the new one is built. Each change creates a fresh state
            // object, so per-state fields such as the countdown duration start over.
            m_state.OnExitState();
        }

        DLCompositeMovePresenterState newState = null;

        switch (state)
        {
            case DLMoveState.ON_DECK:
            {
                newState = new DLCompositeMovePresenterStateOnDeck(this);
            }
                break;
            case DLMoveState.ON_DECK_COUNTDOWN:
            {
                newState = new DLCompositeMovePresenterStateOnDeckCountdown(this);
            }
                break;
            case DLMoveState.ACTIVE:
            {
                newState = new DLCompositeMovePresenterStateActive(this);
            }
                break;
            // INACTIVE and any unlisted DLMoveState value both land here.
            default:
            {
                newState = new DLCompositeMovePresenterStateInactive(this);
            }
                break;
        }

        m_state = newState;
        m_state.OnEnterState();

        if (andUpdate)
        {
            // The immediate update calls Model.UpdateMove again; if the model's state has moved on
            // once more, this chains into another ChangeState.
            m_state.UpdateForTime();
        }
    }

    public void UpdateForTime()
    {
        // If no state has been entered yet, the model's own state is used.
        if (m_state == null)
        {
            ChangeState(Model.MoveState, false);
        }

        m_state.UpdateForTime();
    }

    internal void UpdateMoveDisplay()
    {
        DLGestureView[] dvs = m_view.Gestures;

        // update the gesture displays
        for (int i = 0; i < Model.Gestures.Length; ++i)
        {
            // Model gestures beyond the number of gesture views are skipped.
            if (i < dvs.Length)
            {
                dvs[i].GesturePresenter.UpdateDisplay();
            }
        }

        m_view.DanceBoardGrid.DisplayAtPctOff(Model.BeatPctOff);
    }

    private DLGamePlayModel GamePlayModel
    {
        get
        {
            return ServiceLocator.Get.GetService<DLGamePlayModel>();
        }
    }

    public DLMovePresenterScreenPosition ScreenPos
    {
        get { return m_screenPosition; }
        internal set { m_screenPosition = value;}
    }

    public override string ToString()
    {
        return "[" + GetType() + "- name=" + name + ", model=" + Model + ", screenPos=" + m_screenPosition + "]";
    }

    /// <summary>
    /// Explicit interface member exposing the component's transform through DLMovePresenter.
    /// </summary>
    Transform DLMovePresenter.transform
    {
        get { return transform; }
    }

    /// <summary>
    /// Base for the per-state objects. Each holds the presenter and reaches the model and view
    /// through it.
    /// </summary>
    internal abstract class DLCompositeMovePresenterState
    {
        protected DLCompositeMovePresenter m_presenter;

        public DLCompositeMovePresenterState(DLCompositeMovePresenter p)
        {
            m_presenter = p;
        }

        public abstract DLMoveState MoveState { get; }

        public virtual void OnEnterState() {}

        /// <summary>
        /// The default, used by the inactive state, only advances the model and never refreshes the
        /// display.
        /// </summary>
        public virtual void UpdateForTime()
        {
            UpdateMoveState();
        }

        public virtual void OnExitState() {}

        /// <summary>
        /// Returns true when the model's state differs and a new state has been entered; callers
        /// must then stop, because this object has already exited.
        /// </summary>
        protected bool UpdateMoveState()
        {
            Model.UpdateMove();

            if (Model.MoveState != MoveState)
            {
                Presenter.ChangeState(Model.MoveState, true);
                return true;
            }

            return false;
        }

        protected DLCompositeMovePresenter Presenter
        {
            get
            {
                return m_presenter;
            }
        }

        protected DLMoveModel Model
        {
            get { return Presenter.MoveModel; }
        }

        protected DLMoveView View
        {
            get { return Presenter.MoveView; }
        }
    }

    internal class DLCompositeMovePresenterStateInactive : DLCompositeMovePresenterState
    {
        public DLCompositeMovePresenterStateInactive( DLCompositeMovePresenter p) : base(p) {}

        public override DLMoveState MoveState
        {
            get { return DLMoveState.INACTIVE; }
        }
    }

    internal class DLCompositeMovePresenterStateOnDeck : DLCompositeMovePresenterState
    {
        public DLCompositeMovePresenterStateOnDeck( DLCompositeMovePresenter p) : base(p) {}

        public override DLMoveState MoveState
        {
            get { return DLMoveState.ON_DECK; }
        }

        public override void OnEnterState()
        {
            Presenter.ScreenPos = DLMovePresenterScreenPosition.ON_DECK;
            View.transform.localPosition = ON_DECK_MOVE_POS;
            // The countdown interpolation starts from ON_DECK_SCALE. The label is doubled so text
            // stays readable at a third of the size (net 2/3).
            View.transform.localScale    = ON_DECK_SCALE;
            View.MoveLabel.transform.localScale = Vector3.one * 2.0f;

            // An on-deck move ignores gesture input.
            View.GestureInputArea.InputEnabled = false;
        }

        public override void UpdateForTime()
        {
            if (UpdateMoveState())
            {
                return;
            }

            Presenter.UpdateMoveDisplay();
        }
    }

    internal class DLCompositeMovePresenterStateOnDeckCountdown : DLCompositeMovePresenterState
    {
        /// <summary>
        /// -1 is a marker meaning "not captured yet"; the duration is captured on the first update
        /// inside the final beat.
        /// </summary>
        private float m_transitionDur = -1.0f;

        public DLCompositeMovePresenterStateOnDeckCountdown( DLCompositeMovePresenter p) : base(p) {}

        public override DLMoveState MoveState
        {
            get { return DLMoveState.ON_DECK_COUNTDOWN; }
        }

        public override void OnEnterState()
        {
            View.CountdownLabel.Hide(false);
            View.CountdownLabel.SetText(string.Empty);
        }

        public override void UpdateForTime()
        {
            if (UpdateMoveState())
            {
                return;
            }

            Presenter.UpdateMoveDisplay();

            int count = Model.CountdownCount;
            // Counts of zero or below blank the label instead of showing a number.
            if (count >= 1)
            {
                View.CountdownLabel.SetText(count.ToString());
                View.CountdownLabel.DisplayAtPctOff(Model.BeatPctOff);
            }
            else
            {
                View.CountdownLabel.SetText(string.Empty);
            }

            // The slide starts once less than one beat remains. For example, with BeatLenSecs 0.5,
            // MoveStartTime 10.0 and PlayTime 9.6, the remaining 0.4 is below 0.5.
            if (TimeToMoveStart() < Model.BeatTimeModel.BeatLenSecs)
            {
                UpdateTransitionToActive();
            }
        }

        private void UpdateTransitionToActive()
        {
            if (m_transitionDur < 0.0f)
            {
                // The remaining time when the slide starts becomes its full length, 0.4 in the
                // example above.
                m_transitionDur = TimeToMoveStart();
            }

            // Guards the division below when the move was already due on capture.
            if (m_transitionDur <= 0.0f)
            {
                return;
            }

            Transform t = View.transform;
            // With duration 0.4 and 0.1 left, the fraction is 1 - 0.25 = 0.75. That gives position
            // (0.7125, -0.025, 0) and scale 1/3 + 2/3 × 0.75 ≈ 0.83. Once the start time has
            // passed, the clamp holds the fraction at 1.
            float ttvPct = 1.0f - Mathf.Clamp01(TimeToMoveStart()/ m_transitionDur);
            t.localPosition = ON_DECK_MOVE_POS + (ACTIVE_MOVE_POS - ON_DECK_MOVE_POS) * ttvPct;
            t.localScale =    ON_DECK_SCALE + (ACTIVE_SCALE - ON_DECK_SCALE) * ttvPct;
        }

        public override void OnExitState()
        {
            View.CountdownLabel.SetText(string.Empty);
            View.CountdownLabel.Hide(true);
        }

        private float TimeToMoveStart()
        {
            return Model.MoveStartTime - Model.BeatTimeModel.PlayTime;
        }
    }

    internal class DLCompositeMovePresenterStateActive : DLCompositeMovePresenterState
    {
        public DLCompositeMovePresenterStateActive( DLCompositeMovePresenter p) : base(p) {}

        public override DLMoveState MoveState
        {
            get { return DLMoveState.ACTIVE; }
        }

        public override void OnEnterState()
        {
            // Snaps to the full active pose, however far the countdown slide got, and turns input
            // on.
            Presenter.ScreenPos = DLMovePresenterScreenPosition.ACTIVE;
            View.GestureInputArea.InputEnabled = true;
            View.transform.localPosition = ACTIVE_MOVE_POS;
            View.transform.localScale    = ACTIVE_SCALE;
        }

        public override void UpdateForTime()
        {
            if (UpdateMoveState())
            {
                return;
            }

            Presenter.UpdateMoveDisplay();
        }
    }
}
