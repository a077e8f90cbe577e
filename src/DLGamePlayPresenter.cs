/*
 * Runs the gameplay screen. Go pulls the shared DLGamePlayModel from the service locator,
 * initializes it with audio and song data, starts the sub-presenters on its sub-models, and clears
 * per-round state. Update then advances the model by time each frame and keeps two move boards,
 * active and on-deck, matched to the model's current moves. It hands the on-deck board over when
 * that move becomes active, starts avatar animations, and handles game over once. Model events
 * drive avatar pause, restart, score feedback and the fail animation. Bind subscribes and Unbind
 * tears down, and Update does nothing until Go or a restart sets m_active.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DLMoveViewFactory))]
public class DLGamePlayPresenter : ScreenPresenter<DLGamePlayModel, DLGamePlayView>
{
	public DLParkingLotEnvController		m_envController;
	public DLKickItUpPresenter				m_kickItUpPresenter = null;
	public DLMoveFeedbackRingPresenter	m_moveFeedbackRingPresenter;
	public DLPauseMenuPresenter		 		m_pauseMenuPresenter; 
	public DLAvatarModel	  				m_avatarModel;
	public UIPanelManager 					m_uiPanelManager;
	public DLLightsPresenter				m_lightsPresenter;
	public WipeScreenEffect					m_wipeScreenEffect;
	public DLKickItUpLightBox[]				m_kickItUpLightBoxes;
	public bool								m_showDebugHUD = false;
	
	public DLAudioSourceAudioPlayerModel	m_audioPlayer;
	
	public DLScorePresenter					m_scorePresenter;
	public DLScoreTallyPresenter			m_scoreTallyPresenter;
	public DLMoveFeedbackTextFactory		m_moveFeedbackTextFactory;
	
	public Transform						m_moveFeedbackSpawn1;
	public Transform						m_moveFeedbackSpawn2;
	
	/// <summary>
	/// Net degrees of avatar turn requested so far. RotateAvatar adds to it as soon as it starts,
	/// and Update only begins a running-man turn while it is zero.
	/// </summary>
	private int 							m_rotDegs = 0;
	/// <summary>
	/// Counts running-man turns started; its parity picks +45 or -45, so successive turns alternate
	/// direction.
	/// </summary>
	private int								m_runningManCount;
	
	/// <summary>
	/// Boards for the model's on-deck and active moves; both are obtained from and returned to the
	/// move view factory.
	/// </summary>
	private DLMovePresenter		     		m_onDeckMovePresenter;
	private DLMovePresenter  				m_activeMovePresenter;
	/// <summary>
	/// Beat at which a fail animation reverts to idle; -1 means no revert is pending.
	/// </summary>
	private int 							m_failUntilBeat = -1;

	/// <summary>
	/// Gates Update: set by Go and OnRestarted, cleared by Unbind and just before DoGameOver.
	/// </summary>
	private bool							m_active = false;
	/// <summary>
	/// Set at the end of each frame that ran gameplay, so game over is only acted on after at least
	/// one such frame.
	/// </summary>
	private bool							m_gameStarted = false;
	
	private DLMoveViewFactory				m_moveViewFactory;


	public override DLGamePlayModel Model
	{
		get
		{
			// Looked up through the service locator on every access rather than cached.
			return ServiceLocator.Get.GetService<DLGamePlayModel>();
		}
	}

	public override Place Place
	{
		get { return GamePlayScreen.PLACE; }
	}

	public override void Bind()
	{
		m_view.PauseButton.SetValueChangedDelegate(OnPauseButtonClicked);

		Model.Paused += OnPaused;
		Model.Resumed += OnResumed;
		Model.Restarted += OnRestarted;
		Model.ActiveMoveGestureScoreAdded += OnActiveMoveGestureScoreAdded;
		Model.MoveScoreAdded += OnActiveMoveScoreAdded;
		
		NotificationBus.Get.RegisterListener(LLNotifications.EXIT_GAME, OnExitGame);
	}
	
	public override void Unbind()
	{
		Model.Paused -= OnPaused; 
		Model.Resumed -= OnResumed;
		Model.Restarted -= OnRestarted;
		Model.ActiveMoveGestureScoreAdded -= OnActiveMoveGestureScoreAdded;
		Model.MoveScoreAdded -= OnActiveMoveScoreAdded;
		Model.KickItUpModel.Failed -= OnFailed;
		
		m_view.PauseButton.SetValueChangedDelegate(null);

		m_pauseMenuPresenter.Unbind();
		m_lightsPresenter.Unbind();
		m_scorePresenter.Unbind();
		
		// DeleteMove goes through the factory assigned in Go, so this teardown uses state that Go
		// set up.
		m_onDeckMovePresenter = DeleteMove(m_onDeckMovePresenter);
		m_activeMovePresenter = DeleteMove(m_activeMovePresenter);
			
		m_audioPlayer.StopAudio();
		
		m_active = false;
		
		NotificationBus.Get.RemoveListener(LLNotifications.EXIT_GAME, OnExitGame);
	}
	
	private void OnPaused(object sender, System.EventArgs args)
	{			
		// pause gameplay here so dancer 
		// remains frozen for the next move
		m_avatarModel.PauseAnimation();
	}
	
	private void OnResumed(object sender, System.EventArgs args)
	{
		// resume animation
		m_avatarModel.ResumeAnimation();
	}

	private void OnExitGame(Notification n)
	{
		GoToPlace(MainMenuScreen.PLACE);
	}
	
	private void OnRestarted(object sender, System.EventArgs args)
	{
		// ResetGame runs first so stale boards and rings are gone before the avatar idles and the
		// 0.3 second glow wipe plays.
		ResetGame();
		m_avatarModel.StartNewMove("idle", Model.BPM);
		m_wipeScreenEffect.WipeScreen(0.3f);
		m_active = true;
	}
	
	private void ResetGame()
	{
		// clear move displays
		m_onDeckMovePresenter = DeleteMove(m_onDeckMovePresenter);
		m_activeMovePresenter = DeleteMove(m_activeMovePresenter);
	
		m_moveFeedbackRingPresenter.Model.ClearRings();
		
		// The tally is re-bound to the model and hidden here; DoGameOver shows it again.
		m_scoreTallyPresenter.GoWith(Model);
		m_scoreTallyPresenter.ShowScreen(false);
	
		m_failUntilBeat = -1;
		
		// restore controls
		m_view.PauseButton.Hide(false);
		m_scorePresenter.Hide(false);
	}
	
	
	private void OnActiveMoveGestureScoreAdded(object sender, DLGestureScoreEventArgs args)
	{
		m_moveFeedbackRingPresenter.Model.AddRing(args.Result);
	}
	
	private DLMoveFeedbackText NewMoveFeedback()
	{
		DLMoveFeedbackText feedback = m_moveFeedbackTextFactory.GetInstance();
		// Feedback text is parented under this presenter's transform.
		feedback.transform.parent = transform;
		return feedback;
	}

	private void OnFailed(object sender, System.EventArgs args)
	{
		// for now, just play the "fail" animation
		// do not go forward until it is finished!
		StartMove("fail");
		// StartMove clears m_failUntilBeat, so the deadline is set after it: a fail at beat 10
		// reverts to idle once CurBeat reaches 12.
		m_failUntilBeat = Model.CurBeat + 2;
	}
	
	private void OnActiveMoveScoreAdded(object sender, DLMoveScoreEventArgs args)
	{
		m_moveFeedbackRingPresenter.Model.ClearRings();

		// Rings are cleared for every move score, but text only appears for positive points: the
		// first shows the points with a leading "+" rising to the left, the second the result's
		// feedback text rising to the right.
		if( args.Points > 0.0f ) {
			DLMoveFeedbackText feedback = NewMoveFeedback();
			feedback.transform.position = m_moveFeedbackSpawn1.transform.position;
			feedback.SetText("+" + args.Points.ToString());
			feedback.Dir = new Vector3(-0.2f, 1.0f, 0.0f);
			
			DLMoveFeedbackText feedback2 = NewMoveFeedback();
			feedback2.transform.position = m_moveFeedbackSpawn2.transform.position;
			feedback2.SetText(DLGesturePresenterUtil.FeedbackTextFor(args.Result.ResultType));
			feedback2.Dir = new Vector3(0.2f, 1.0f, 0.0f);
			
			feedback.RiseAndFade();
			feedback2.RiseAndFade();
		}
	}

	public override void Reset()
	{
		base.Reset();

		m_pauseMenuPresenter.Reset();
		m_lightsPresenter.Reset();
		m_scorePresenter.Reset();
		m_scoreTallyPresenter.Reset();
		m_moveFeedbackRingPresenter.Reset();
		m_kickItUpPresenter.Reset();
	}
	
	public override void Go()
	{
		DLAppGamePlayModel appModel = ServiceLocator.Get.GetService<DLAppGamePlayModel>();
		
		// show top to bottom chrome
		m_uiPanelManager.BringInImmediate(UIPanelManager.PanelType.BOTTOM);
	
		// configure move view factory with data
		m_moveViewFactory = GetComponent(typeof(DLMoveViewFactory)) as DLMoveViewFactory;
		// Turns a missing factory into an explicit exception instead of a later null reference in
		// DeleteMove or GoNewMoveBoard.
		if (m_moveViewFactory == null) {
			throw new UnityEngine.MissingComponentException("Game play presenter is missing required DLMoveViewFactory component");
		}
		
		// configure feedback colors
		ServiceLocator.Get.GetService<DLFeedbackColorsConfig>().ApplyFeedbackColors();
		
		m_moveViewFactory.ConfigureWith(appModel.GamePlayData);
		
		AudioClip song = appModel.Audio;
		Model.Init(m_audioPlayer, song, appModel.Song, appModel.Score as DLScoreModel,
			ServiceLocator.Get.GetService<MySilverStarsModel>(), appModel.GamePlayData);
		
		Model.PlayAudio();
		
		// start pause menu
		m_pauseMenuPresenter.GoWith(Model);
		
		// start lights
		m_lightsPresenter.GoWith(new DLLightsModel(Model));
		
		// start move feedback ring
		m_moveFeedbackRingPresenter.GoWith(Model.MoveFeedbackRingModel);
		
		// Light boxes are optional; a null array is skipped.
		if (m_kickItUpLightBoxes != null)
		{
			foreach (DLKickItUpLightBox box in m_kickItUpLightBoxes)
			{
				box.Init(Model);
			}
		}
		m_kickItUpPresenter.InitWith(Model.KickItUpModel);
		
		m_scorePresenter.GoWith(Model.ScoreModel);
		
		ResetGame();
		
		// Failed is subscribed here after ResetGame, not in Bind; Unbind removes it.
		Model.KickItUpModel.Failed += OnFailed;
		
		m_active = true;
	}
	
	
	private void OnPauseButtonClicked(IUIObject o)
	{
		Model.TogglePause();
	}

	private IEnumerator RotateAvatar(int rotDegs)
	{
		m_rotDegs += rotDegs;
		int frames = 25;
		// rotDegs/frames is integer division: 45 gives 1 degree per frame for 25 frames, and the
		// reverse call with -45 gives -1 per frame, returning the body to its starting angle. Any
		// value between -24 and 24 gives a zero step.
		Quaternion rot = Quaternion.Euler(
			new Vector3(0.0f, (float)(rotDegs/frames), 0.0f));
		
		for (int i = 0; i < frames; ++i)
		{
			// rotate parent by one degree
			m_avatarModel.Body.transform.localRotation *= rot;
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Idle starts before the boards are deleted. The pause button and score stay hidden until
	/// ResetGame restores them.
	/// </summary>
	private void DoGameOver()
	{
		// disable/hide chrome
		StartMove("idle");
		
		m_activeMovePresenter = DeleteMove(m_activeMovePresenter);
		m_onDeckMovePresenter = DeleteMove(m_onDeckMovePresenter);
		
		m_view.PauseButton.Hide(true);
		m_scorePresenter.Hide(true);
		m_kickItUpPresenter.ShowGameOver();
		m_envController.ShowGameOver();
		
		m_scoreTallyPresenter.ShowScreen(true);
	}
	

	private void Update()
	{
		if (m_active && Model != null) {
			
			if (Model.DidGameOver) {
				// wait until we start a game
				// in case the game is instantaneously over
				if (m_gameStarted) {
					m_active = false;
					DoGameOver();
				}
			}
			else {
				// The model advances first so the beat and moves read below are current for this
				// frame.
				Model.UpdateForTime();
				
				if (m_showDebugHUD) {
					m_view.BeatCountLabel.Text = Model.CurBeat.ToString();
				}
				
				// update avatar move state
				DLMoveModel onDeckMove = Model.OnDeckMove;
				DLMoveModel activeMove = Model.ActiveMove;
				
				if (activeMove != null)
				{
					// A board is replaced only when the model's active move is a different object
					// from the one the board shows.
					if (m_activeMovePresenter == null || m_activeMovePresenter.MoveModel != activeMove)
					{
						// remove old move
						m_activeMovePresenter = DeleteMove(m_activeMovePresenter);
	
						// if old onDeck move board becomes the new active move board, reuse it
						if (m_onDeckMovePresenter != null && m_onDeckMovePresenter.MoveModel == activeMove) {
							// Reusing the on-deck board avoids rebuilding it. Clearing the on-deck
							// field lets the block below create a fresh board for the next on-deck
							// move.
							m_activeMovePresenter = m_onDeckMovePresenter;
							m_onDeckMovePresenter = null;
						}
						else {
							// otherwise, get a new one
							m_activeMovePresenter = GoNewMoveBoard(activeMove);
						}
	
						// start new animation
						StartMove(activeMove.MoveAnimationName);
	
						// spin spin spin
						if (activeMove.MoveId == "runningman") {
							// A turn only starts while the avatar is unrotated, so back-to-back
							// running-man moves turn once. The first other move turns it back by
							// -m_rotDegs, which RotateAvatar brings to zero.
							if (m_rotDegs == 0) {
								// Count 0 gives 45, count 1 gives -45, count 2 gives 45 again.
								int rotDeg =  ((m_runningManCount++ % 2) == 0)? 45 : -45;
								StartCoroutine(RotateAvatar(rotDeg));
							}
						}
						else if (m_rotDegs != 0) {
							StartCoroutine(RotateAvatar(0 - m_rotDegs));
						}
					}
				}
				else {
					m_activeMovePresenter = DeleteMove(m_activeMovePresenter);
				}
				
				if (onDeckMove != null)
				{
					if (m_onDeckMovePresenter == null || m_onDeckMovePresenter.MoveModel != onDeckMove)
					{
						m_onDeckMovePresenter = DeleteMove(m_onDeckMovePresenter);
						m_onDeckMovePresenter = GoNewMoveBoard(onDeckMove);
					}
				}
				else {
					m_onDeckMovePresenter = DeleteMove(m_onDeckMovePresenter);
				}
	
				if (m_onDeckMovePresenter != null) {
					m_onDeckMovePresenter.UpdateForTime();
				}
	
				if (m_activeMovePresenter != null) {
					m_activeMovePresenter.UpdateForTime();
				}
				
				m_kickItUpPresenter.UpdateForTime();
				
				// The revert goes through StartMove, which resets m_failUntilBeat to -1, so idle
				// starts only once. A new active move also cancels a pending revert the same way.
				if (m_failUntilBeat > 0)
				{
					if (Model.CurBeat >= m_failUntilBeat) 
					{
						// revert to idle
						StartMove("idle");
					}	
				}
				
				m_gameStarted = true;
			}
		}
	}
	
	/// <summary>
	/// Avatar animation changes made by this class go through here at the model's BPM, and each
	/// cancels any pending fail revert.
	/// </summary>
	private void StartMove(string name)
	{
		m_avatarModel.StartNewMove(name, Model.BPM);
		m_failUntilBeat = -1;
	}
	
	
	/// <summary>
	/// Callers store the return value back into their field, so the field holds whatever the
	/// factory hands back.
	/// </summary>
	private DLMovePresenter DeleteMove(DLMovePresenter p)
	{
		return m_moveViewFactory.DeleteMove(p);
	}
	
	/// <summary>
	/// Returns null when the factory has no view for the move id or the view has no presenter.
	/// Otherwise the board gets the gesture layer and is placed under the screen transform with
	/// identity rotation and unit scale before InitWith.
	/// </summary>
	private DLMovePresenter GoNewMoveBoard(DLMoveModel model)
	{
		DLMoveView view = m_moveViewFactory.GetMove(model.MoveId);
		DLMovePresenter move = null;
		
		if (view != null)
		{
			move = view.MovePresenter;
			if (move != null)
			{
				move.GestureLayer = m_view.GestureLayer;
				move.transform.parent = m_view.ScreenTransform;
				move.transform.localRotation = Quaternion.identity;
				move.transform.localScale = Vector3.one;
				move.InitWith(model);
			}
		}
		return move;
	}
}
