/*
 * Runs the how-to-play tutorial as a prefab loaded from Resources. ScreenBind instantiates the
 * prefab off to the side and slides a black cover into view. ScreenGoLoaded waits briefly, moves
 * the prefab into place and opens its first panel, and each tap on the click-ahead button advances
 * a panel. After the last panel the prefab is destroyed; the player launches the game if they came
 * from venue selection, and otherwise goes back.
 */
using UnityEngine;
using System.Collections;

public class LL2TutorialPresenter : SongMgmtScreenPresenter<DefaultModel, LL2TutorialView> 
{
	/// <summary>
	/// Also read by VenueCellPresenter to decide whether a venue tap shows the tutorial first.
	/// </summary>
	public const string PREF_SEEN_TUTORIAL = "SeenTutorial";

	public string m_TutorialResource;
	public GameObject m_BlackCover;

	private UIPanelManager m_TutorialPanelManager;
	private GameObject m_TutorialObj;

	private bool m_IsLastPanel;

	public override Place Place  
	{
		get { return TutorialScreen.PLACE; }
	}

	protected override int ScreenPanelIndex 
	{
		get { return ScreenMenuManager.PANEL_TUTORIAL; }
	}

	protected override bool DisplaysLogo 
	{
		get { return false; }
	}

	protected override bool DisplaysBackButton
	{
		get { return false; }
	}
	
	protected override bool DisplaysHomeButton
	{
		get { return false; }
	}

	const string LS_HOW_TO_PLAY = "howToPlay";
	const string LS_CLICK_TO_CONTINUE = "TutorialClickToContinue";

	#region Model Go
	protected override void ScreenGoSetup() 
	{
		m_IsLastPanel = false;

		m_view.HowToPlayLabel.Text = LStr.Get(LS_HOW_TO_PLAY);
		m_view.ContinueLabel.Text = LStr.Get(LS_CLICK_TO_CONTINUE);
	}

	protected override void ScreenGoLoaded() 
	{
		// Relies on ScreenBind having created m_TutorialObj before the screen loads.
		m_TutorialPanelManager = m_TutorialObj.GetComponent<UIPanelManager>(); 
		
		StartCoroutine(WaitToBringIn());
	}

	private IEnumerator WaitToBringIn()
	{
		yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(0.1f);
		
		// World position minus local position; with a world x of 5 and a local x of 2, the
		// tutorial is placed at x 3.
		Vector3 position = gameObject.transform.position - gameObject.transform.localPosition;
		
		m_TutorialObj.transform.localPosition = position;
		
		m_TutorialPanelManager.BringIn(0);
	}
	#endregion
	#region Model Life Cycle
	protected override void ScreenBind() 
	{
		Vector3 bcPos = m_BlackCover.transform.localPosition;
		bcPos.x = 0;
		m_BlackCover.transform.localPosition = bcPos;

		m_view.ClickAheadButton.SetValueChangedDelegate( OnTutorialClick);

		GameObject obj = Resources.Load(m_TutorialResource) as GameObject;
		m_TutorialObj = (GameObject)GameObject.Instantiate(obj, new Vector3(-100, -100, -100), Quaternion.identity);
	}

	protected override void ScreenUnbind() 
	{
		UnLoadTutorialPrefab();

		Vector3 bcPos = m_BlackCover.transform.localPosition;
		bcPos.x = 20;
		m_BlackCover.transform.localPosition = bcPos;

		m_view.ClickAheadButton.SetValueChangedDelegate( null);
	}
	#endregion

	void OnTutorialClick( IUIObject o)
	{
		if (m_IsLastPanel)
		{
			PlaceHistoryModel phm = ServiceLocator.Get.GetService<PlaceHistoryModel>(); 

			m_TutorialPanelManager.DismissImmediate();
			UnLoadTutorialPrefab();

			if (phm.PopPlace() == VenueSelectionScreen.PLACE)
			{
				PlayerPrefs.SetInt(PREF_SEEN_TUTORIAL, 1);
				NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.LAUNCH_GAME_APP);
			}
			else
			{
				NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.BACK_BUTTON);
			}
		}
		else
		{
			// The click after MoveForward first returns false is the one that leaves the tutorial.
			m_IsLastPanel = !m_TutorialPanelManager.MoveForward();
		}
	}

	private void UnLoadTutorialPrefab()
	{
		// The null check lets both the final click and ScreenUnbind call this without destroying
		// the prefab twice.
		if (m_TutorialObj != null)
		{
			GameObject.Destroy(m_TutorialObj);

			m_TutorialObj = null;
			m_TutorialPanelManager = null;
		}
	}
}
