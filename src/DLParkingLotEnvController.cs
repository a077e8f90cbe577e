/*
 * Stages the environment as kick-it-up levels rise. Reset returns camera, sky tint, floor lights
 * and NPC animations to a calm state and shows only level 0, and ShowGameOver does the same.
 * Kickup starts a camera move and a per-level coroutine. The coroutine fades the sky tint to black
 * under a glow pulse for 0.4 seconds, then enables levels, raises the floor light range and
 * switches NPC animations. NPC playback speed scales with the model's BPM, and ShowLevels writes a
 * static light-sequence probability shared by all instances.
 */
using UnityEngine;
using System.Collections;

public class DLParkingLotEnvController : MonoBehaviour
{


	public Camera						m_gamePlayCamera;
	public GlowEffect					m_glowEffect;
	public DLLightsPresenter			m_lightsPresenter;
	public AnimationController[]		m_standingNpcs;
	public AnimationController[]		m_sittingNpcs;
	public DLSkyBoxController			m_skyBox;
	public Transform					m_cameraDefault;
	public Transform					m_cameraFrom;
	public Transform					m_cameraTo;
	public DLKickItUpLevel[]			m_levels;
	/// <summary>
	/// Static, so every instance reads and writes one value; ShowLevels sets it from the highest
	/// enabled level.
	/// </summary>
	public static float					LIGHT_SEQ_PROB = 0;
	public Vector3						m_lightBoxInitPos = new Vector3(0,1,-130);
	public Vector3						m_lightBoxActivePos = new Vector3(0,1,10);
	
	private bool						m_kickedUp = false;
	
	public void InitWith(DLGamePlayModel gpModel)
	{
		
	}
	
	private float AnimSpeed {
		get { 
			// NPC animation speed relative to 90 BPM: a 120 BPM song plays at about 1.33.
			return ServiceLocator.Get.GetService<DLGamePlayModel>().BPM / 90.0f;
		}
	}
	

	public void Reset()
	{
		m_kickedUp = false;
		m_glowEffect.enabled = false;
		
		// lighting
		m_lightsPresenter.m_minIntensity = 0.5f;
		m_lightsPresenter.m_intensityRange = 0.2f;
		
		// npcs
		float speed = AnimSpeed;
		// Reset loops over every NPC, while the level coroutines address standing NPCs 0 to 2 and
		// sitting NPCs 0 and 1 directly, so those arrays need at least three and two entries.
		for (int i = 0; i < m_standingNpcs.Length; ++i) {
			m_standingNpcs[i].Play("standing_idle", speed, true);
		}
		for (int i = 0; i < m_sittingNpcs.Length; ++i) {
			m_sittingNpcs[i].Play("sitting_idle", speed, true);
		}
		
		// camera
		m_gamePlayCamera.transform.position = m_cameraDefault.position;
		m_gamePlayCamera.transform.rotation = m_cameraDefault.rotation;
		
		// skybox
		m_skyBox.SkyBoxTintColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		
		// kick it up
		LIGHT_SEQ_PROB = 0.0f;
		ShowLevels(0);
	}
	
	public void ShowGameOver()
	{
		Reset();
	}
	
	public bool IsKickedUp {
		get { return m_kickedUp; }
	}

	
	private void MoveCamera()
	{
		// The translate and rotate transitions run at the same time, both for one second with
		// bounce easing.
		EZTransition trans = new EZTransition("trans");
		trans.MainSubject = m_gamePlayCamera.gameObject;
		AnimParams move = trans.AddElement(EZAnimation.ANIM_TYPE.Translate);
		// In FromTo mode vec and vec2 are the start and end, taken from the local position and
		// world euler angles of the two markers.
		move.mode = EZAnimation.ANIM_MODE.FromTo;
		
		move.vec = m_cameraFrom.localPosition;
		move.vec2 = m_cameraTo.localPosition;
		move.easing = EZAnimation.EASING_TYPE.BounceInOut;
		move.duration = 1.0f;
		trans.Start();
		
		EZTransition rot = new EZTransition("rot");
		rot.MainSubject = m_gamePlayCamera.gameObject;
		AnimParams rotParams = rot.AddElement(EZAnimation.ANIM_TYPE.Rotate);
		rotParams.mode = EZAnimation.ANIM_MODE.FromTo;
		
		rotParams.vec = m_cameraFrom.eulerAngles;
		rotParams.vec2 = m_cameraTo.eulerAngles;
		rotParams.easing = EZAnimation.EASING_TYPE.BounceInOut;
		rotParams.duration = 1.0f;
		rot.Start();
	}
	
	public void Kickup(int level)
	{
		MoveCamera();
		
		// Levels 2, 3 and 4 have their own coroutines; every other value, including 0 and 1, goes
		// to DoLevel5Plus with that level.
		switch (level)
		{
		case 2:
			StartCoroutine(DoLevel2());
			break;
		case 3:
			StartCoroutine(DoLevel3());
			break;
		case 4:
			StartCoroutine(DoLevel4());
			break;
		default:
			StartCoroutine(DoLevel5Plus(level));
			break;
		}
	}
	
	
	
	
	
	
	
	
	private IEnumerator DoLevel2()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoLevel2()");
		
		// swirl effect
		float animTime = 0.4f;
		float endTime = Time.time + animTime;
		Color skyTint = m_skyBox.SkyBoxTintColor;
		m_glowEffect.enabled = true;
		while (Time.time < endTime)
		{
			// move skybox tint closer to black
			float frames = (endTime - Time.time)/Time.deltaTime;
			skyTint = skyTint + ((Color.black - skyTint)/frames);
			
			m_skyBox.SkyBoxTintColor = skyTint;
			
			// glow effect
			// hat tip: Journey
			float pct = 1.0f - ((endTime - Time.time)/animTime);
			// pct rises from 0 to 1 over the effect, and glowPct forms a triangle peaking at the
			// midpoint. At pct 0.25 glowPct is 0.5 and intensity 1.5, and at 0.5 intensity reaches
			// 3.
			float glowPct = 2 * ( (pct < 0.5f)? pct : (1.0f - pct));
			m_glowEffect.glowIntensity = 3.0f * glowPct;
			yield return new WaitForEndOfFrame();
		}
		m_glowEffect.enabled = false;
		
		
		// long neon lights
		ShowLevels(1);
		
		// skybox goes all black
		m_skyBox.SkyBoxTintColor = Color.black;
		
		// floor lights brighten up
		m_lightsPresenter.m_minIntensity = 0.3f;
		m_lightsPresenter.m_intensityRange = 0.4f;
		
		
		// npcs
		float speed = AnimSpeed;
		// Level NPC animations restart at the current BPM-based speed and loop.
		m_standingNpcs[0].Play("standing_head_thump", speed, true);
		m_standingNpcs[1].Play("standing_head_thump", speed, true);
		m_standingNpcs[2].Play("standing_head_thump", speed, true);
		
		m_sittingNpcs[0].Play("sitting_head_thump", speed, true);
		m_sittingNpcs[1].Play("sitting_head_thump", speed, true);
	}
	
	private IEnumerator DoLevel3()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoLevel3()");
		
		// swirl effect
		float animTime = 0.4f;
		float endTime = Time.time + animTime;
		Color skyTint = m_skyBox.SkyBoxTintColor;
		m_glowEffect.enabled = true;
		while (Time.time < endTime)
		{
			// move skybox tint closer to black
			float frames = (endTime - Time.time)/Time.deltaTime;
			skyTint = skyTint + ((Color.black - skyTint)/frames);
			
			m_skyBox.SkyBoxTintColor = skyTint;
			
			// glow effect
			// hat tip: Journey
			float pct = 1.0f - ((endTime - Time.time)/animTime);
			float glowPct = 2 * ( (pct < 0.5f)? pct : (1.0f - pct));
			m_glowEffect.glowIntensity = 3.0f * glowPct;
			yield return new WaitForEndOfFrame();
		}
		m_glowEffect.enabled = false;
		
		
		// all round neon lights
		ShowLevels(2);
		
		// skybox goes all black
		m_skyBox.SkyBoxTintColor = Color.black;
		
		// floor lights brighten up
		m_lightsPresenter.m_minIntensity = 0.1f;
		m_lightsPresenter.m_intensityRange = 0.75f;
		
		// npcs		
		float speed = AnimSpeed;
		
		m_standingNpcs[0].Play("standing_fist_pump", speed, true);
		m_standingNpcs[1].Play("standing_hand_clap", speed, true);
		m_standingNpcs[2].Play("standing_hand_clap", speed, true);
		
		m_sittingNpcs[0].Play("sitting_fist_pump", speed, true);
		m_sittingNpcs[1].Play("sitting_hand_clap", speed, true);

	}
	
	private IEnumerator DoLevel4()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoLevel4()");
		
		// swirl effect
		float animTime = 0.4f;
		float endTime = Time.time + animTime;
		Color skyTint = m_skyBox.SkyBoxTintColor;
		m_glowEffect.enabled = true;
		while (Time.time < endTime)
		{
			// move skybox tint closer to black
			float frames = (endTime - Time.time)/Time.deltaTime;
			skyTint = skyTint + ((Color.black - skyTint)/frames);
			
			m_skyBox.SkyBoxTintColor = skyTint;
			
			// glow effect
			// hat tip: Journey
			float pct = 1.0f - ((endTime - Time.time)/animTime);
			float glowPct = 2 * ( (pct < 0.5f)? pct : (1.0f - pct));
			m_glowEffect.glowIntensity = 3.0f * glowPct;
			yield return new WaitForEndOfFrame();
		}
		m_glowEffect.enabled = false;
		
		
		// all round neon lights
		ShowLevels(3);
		
		// skybox goes all black
		m_skyBox.SkyBoxTintColor = Color.black;
		
		// floor lights brighten up
		m_lightsPresenter.m_minIntensity = 0.1f;
		m_lightsPresenter.m_intensityRange = 0.85f;
		
		
		// npcs
		float speed = AnimSpeed;
		m_standingNpcs[0].Play("standing_fist_pump", speed, true);
		m_standingNpcs[1].Play("standing_fist_pump", speed, true);
		m_standingNpcs[2].Play("standing_fist_pump", speed, true);
		
		m_sittingNpcs[0].Play("sitting_fist_pump", speed, true);
		m_sittingNpcs[1].Play("sitting_fist_pump", speed, true);

	}
			
	private IEnumerator DoLevel5Plus(int level)
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoLevel5Plus()");
		
		// swirl effect
		float animTime = 0.4f;
		float endTime = Time.time + animTime;
		Color skyTint = m_skyBox.SkyBoxTintColor;
		m_glowEffect.enabled = true;
		while (Time.time < endTime)
		{
			// move skybox tint closer to black
			float frames = (endTime - Time.time)/Time.deltaTime;
			skyTint = skyTint + ((Color.black - skyTint)/frames);
			
			m_skyBox.SkyBoxTintColor = skyTint;
			
			// glow effect
			// hat tip: Journey
			float pct = 1.0f - ((endTime - Time.time)/animTime);
			float glowPct = 2 * ( (pct < 0.5f)? pct : (1.0f - pct));
			m_glowEffect.glowIntensity = 3.0f * glowPct;
			yield return new WaitForEndOfFrame();
		}
		m_glowEffect.enabled = false;
		
		
		// all round neon lights
		ShowLevels(level);
		
		// skybox goes all black
		m_skyBox.SkyBoxTintColor = Color.black;
		
		// floor lights brighten up
		m_lightsPresenter.m_minIntensity = 0.1f;
		m_lightsPresenter.m_intensityRange = 0.85f;
		
		
		// npcs
		float speed = AnimSpeed;
		m_standingNpcs[0].Play("standing_fist_pump", speed, true);
		m_standingNpcs[1].Play("standing_fist_pump", speed, true);
		m_standingNpcs[2].Play("standing_fist_pump", speed, true);
		
		m_sittingNpcs[0].Play("sitting_fist_pump", speed, true);
		m_sittingNpcs[1].Play("sitting_fist_pump", speed, true);
	}
	
	private void ShowLevels(int max)
	{
		if (m_levels != null) {
			for (int i = 0; i < m_levels.Length; ++i) {
				// Levels with an index at or below max are enabled, so level 0 is on whenever max
				// is zero or more.
				m_levels[i].EnableLevel(max >= i);
			}
		}
		// The floor lights are only switched on at the base level.
		m_lightsPresenter.LightsOn(max == 0);
		// max divided by 5, capped at 0.7: max 2 gives 0.4, and max 4 gives 0.8, clamped to 0.7.
		LIGHT_SEQ_PROB = Mathf.Clamp(max/5.0f, 0.0f, 0.7f);
	}
}
