/*
 * Presenter for the gameplay scene under the id "gameplay", defaulting to the main menu place.
 * Going to a place initializes the avatar presenter before and after the base step and sets the UI
 * manager's drag threshold to 0. It then starts the modal alert presenter with no model. Unbind
 * unbinds the alert before the base unbind.
 */
using UnityEngine;

public class GamePlayScenePresenter : ScenePresenter<SimpleScreenSetModel, GamePlaySceneView> {
	public static readonly string ID = "gameplay";
	public DLGameAvatarPresenter m_avatarPresenter;
	public ModalAlertPresenter m_modalAlertPresenter;
	
	public GamePlayScenePresenter() : base() {}
	
	public override string Id {
		get { return ID; }
	}
	
	protected override Place DefaultPlace {
		get { return MainMenuScreen.PLACE; }
	}
	
	public override void Bind() {
	}
	
	public override void Unbind() {
		m_modalAlertPresenter.Unbind();
		base.Unbind();
	}
	
	protected override void GoWithPresentersTo(Place p) {
		m_avatarPresenter.Init();
		base.GoWithPresentersTo(p);
		ServiceLocator.Get.GetService<UIManager>().dragThreshold = 0F;
		
		m_avatarPresenter.Init();
		m_modalAlertPresenter.GoWith(NoModel.INSTANCE);
	}
}
