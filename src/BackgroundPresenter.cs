/*
 * Drives the title background in two modes: a resting layout with looping speakers, and a scripted
 * intro of eight timed stages. Intro plays the intro clip and runs IntroStage0 to IntroStage7 one
 * after another. Each stage records its start on the MusicTime clock and loops once per frame
 * until IntroStagePct reaches 1, easing overlay alpha, star scale, logo rails and flash tone
 * through GetInterpValue's tables. Every stage calls DrawSpeakersForMusic, which pulses the
 * speakers near the beat times in m_introBeats. StopIntro, PlayBkgNormal and CoverAll cancel or
 * override the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundPresenter : MBGenericViewComponentPresenter<DefaultModel, BackgroundView>
{
	/// <summary>
	/// Easing table of 17 samples rising from 0 to 1, read by GetInterpValue; the last two entries
	/// are equal, so an input of exactly 1 returns 1.
	/// </summary>
	private static readonly float[] INT_SSUp = new float[]
	{
		0, 0.0109262f, 0.0432273f, 0.0954915f, 0.165435f, 0.25f, 0.345492f, 0.447736f, 0.552264f,
		0.654508f, 0.75f, 0.834565f, 0.904508f, 0.956773f, 0.989074f, 1, 1
	};

	/// <summary>
	/// Falling counterpart of INT_SSUp, from 1 to 0, used to slide the logo rails in and fade the
	/// white flash.
	/// </summary>
	private static readonly float[] INT_FSDown = new float[]
	{
		1, 0.895472f, 0.792088f, 0.690983f, 0.593263f, 0.5f, 0.412215f, 0.330869f, 0.256855f,
		0.190983f, 0.133975f, 0.0864545f, 0.0489435f, 0.0218524f, 0.0054781f, 0, 0
	};

	/// <summary>
	/// Beat positions in milliseconds on the MusicTime clock; DrawSpeakersForMusic pulses the
	/// speakers when the shifted clock is within 110 ms of any of them.
	/// </summary>
	private int[] m_introBeats = new int[]{
		627, 1011, 1387, 1787, 2187, 2595, 2995, 3403, 3795, 4203,
		4611, 5011, 5411, 5811, 6211, 6651, 6843, 7051, 7220, 7410
	};

	public AudioSource m_audioSource;
	public AudioClip m_introMusic;
	public ScreenModel m_screenModel;

	/// <summary>
	/// Time.time when Intro began; MusicTime counts from here.
	/// </summary>
	private float m_introStartTime;
	/// <summary>
	/// MusicTime at which the current stage began, set by each stage before its loop.
	/// </summary>
	private float m_introStageStartTime;
	private float[] m_stageStartTimes;
	/// <summary>
	/// Stage durations in seconds, indexed by stage number. Stages 0 to 7 add up to 9.68 s, and
	/// because each stage starts on the frame after the previous one ends, the intro lasts at least
	/// that long.
	/// </summary>
	private static float[] m_stageLengths = new float[]{
		0.95f,
		4.65f,
		1.0f,
		0.18f,
		0.2f,
		0.2f,
		1.5f,
		1.0f,
		1.0f,
		2.0f
	};

	public UIButton StartButton{ get{ return m_view.StartButton; } }

	public override void Bind()
	{

	}

	public override void Go()
	{
		PlayBkgNormal();
	}

	public override void Unbind()
	{
		m_view.Reset();
	}

	/// <summary>
	/// Returns to the resting layout: StopIntro first cancels any running intro, then the overlay
	/// and flash are hidden, glow and stars shown at full scale, and the speaker loop restarted.
	/// </summary>
	public void PlayBkgNormal()
	{
		StopIntro();
		m_view.BlackOverlay.Hide( true );
		m_view.BackgroundTransform.localPosition = Vector3.zero;
		m_view.Glow.Hide( false );
		m_view.Stars.Hide( false );
		m_view.Stars.transform.localScale = Vector3.one;
		m_view.WhiteFlash.Hide( true );
		m_view.SpeakerAnimation.PlayAnim();
	}

	/// <summary>
	/// Cancels the intro and puts every intro element into a neutral state, leaving the black
	/// overlay active and the logos, flash and start button inactive.
	/// </summary>
	public void StopIntro()
	{
		Reset();
		// Stops Intro together with whichever stage it is awaiting, since all of them were started
		// on this component.
		StopAllCoroutines();
		StopIntroMusic();
		m_view.BlackOverlay.gameObject.SetActiveRecursively( true );
		m_view.BackgroundTransform.localPosition = Vector3.zero;
		m_view.Glow.SetColor( Color.white );
		m_view.LogoCombined.gameObject.SetActiveRecursively( false );
		m_view.LogoLyric.gameObject.SetActiveRecursively( false );
		m_view.LogoLegend.gameObject.SetActiveRecursively( false );
		m_view.SpeakerAnimation.StopAnim();
		m_view.WhiteFlash.gameObject.SetActiveRecursively( false );
		m_view.StartButton.gameObject.SetActiveRecursively( false );
		m_view.StartButton.SetColor( Color.white );
	}

	/// <summary>
	/// Only acts while the source is playing, so a clip that has already finished stays assigned.
	/// </summary>
	public void StopIntroMusic()
	{
		if( m_audioSource.isPlaying )
		{
			m_audioSource.Stop();
			m_audioSource.clip = null;
		}
	}

	public void PlayIntro()
	{
		Reset();
		StartCoroutine( Intro() );
	}

	/// <summary>
	/// Shows the black overlay when tf is true and deactivates it otherwise.
	/// </summary>
	public void CoverAll( bool tf )
	{
		Reset();
		m_view.BlackOverlay.gameObject.SetActiveRecursively( tf == true );
	}

	/// <summary>
	/// Runs the whole intro. The background starts one screen height below rest and the overlay
	/// fully white. Each yield return StartCoroutine waits for that stage to finish before the next
	/// begins, so the stages never overlap.
	/// </summary>
	public IEnumerator Intro()
	{
		m_view.BackgroundTransform.localPosition = new Vector3( 0, -m_screenModel.ScreenHeight, 0 );

		m_introStartTime = Time.time;

		m_view.BlackOverlay.gameObject.SetActiveRecursively( true );
		m_view.Logo.Hide( true );
		m_view.LogoLyric.gameObject.SetActiveRecursively( false );
		m_view.LogoLegend.gameObject.SetActiveRecursively( false );
		m_view.LogoCombined.gameObject.SetActiveRecursively( false );
		m_view.BlackOverlay.SetColor( Color.white );
		m_view.Glow.Hide( true);

		PlayIntroMusic();

		// Stops the timed speaker loop so DrawSpeakersForMusic alone sets the speaker frames
		// during the intro.
		m_view.SpeakerAnimation.StopAnim();

		yield return StartCoroutine( IntroStage0() );
		yield return StartCoroutine( IntroStage1() );
		yield return StartCoroutine( IntroStage2() );
		yield return StartCoroutine( IntroStage3() );
		yield return StartCoroutine( IntroStage4() );
		yield return StartCoroutine( IntroStage5() );
		yield return StartCoroutine( IntroStage6() );
		yield return StartCoroutine( IntroStage7() );

		// Once stage 7 ends, the overlay is removed, the music stopped and the speaker loop
		// restarted.
		m_view.BlackOverlay.gameObject.SetActiveRecursively( false );

		StopIntroMusic();

		m_view.SpeakerAnimation.PlayAnim();
	}

	private IEnumerator IntroStage0()
	{
		m_introStageStartTime = MusicTime;

		m_view.Glow.Hide( true );
		m_view.StartButton.gameObject.SetActiveRecursively( true );
		m_view.StartButton.transform.localPosition = new Vector3( 0f, -3.4f, -3f );
		m_view.BlackOverlay.gameObject.SetActiveRecursively( true );

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );
		m_view.BlackOverlay.SetColor( blackOverlayColor );

		// Here the percentage is checked before drawing, while later stages draw first and read it
		// after the yield, so they exit without drawing a frame at exactly 1.
		while( IntroStagePct( 0 ) < 1 )
		{
			DrawSpeakersForMusic();
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator IntroStage1()
	{
		m_introStageStartTime = MusicTime;

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );

		Vector3 speakersPos = Vector3.zero;
		Vector3 starsScale = Vector3.one;

		Vector3 startButtonPos = m_view.StartButton.transform.localPosition;

		// Speakers start a little under a quarter screen below rest and rise to 0 along INT_SSUp;
		// with a screen height of 8.2 the start is -2.
		float speakerYStart = m_screenModel.ScreenHeight / -4.1f;

		float pctDone = 0;
		while( pctDone < 1 )
		{
			float interpPctDone = GetInterpValue( INT_SSUp, pctDone );

			speakersPos.y = speakerYStart - ( speakerYStart * interpPctDone );
			m_view.BackgroundTransform.localPosition = speakersPos;

			// The start button eases from y -2.6 at the start of the stage to -1.7 at the end.
			startButtonPos.y = -1.7f - ( 0.9f - ( 0.9f * interpPctDone ) );
			m_view.StartButton.transform.localPosition = startButtonPos;

			// Stars grow linearly from 0.5 to 0.72, the overlay alpha falls from 1 to 0.4, and the
			// button alpha eases from 0.2 to 0.7.
			float ss = 0.5f + ( 0.22f * pctDone );
			starsScale.x = ss;
			starsScale.y = ss;
			m_view.Stars.Hide( false );
			m_view.Stars.transform.localScale = starsScale;

			blackOverlayColor.a = 1 - 0.6f * pctDone;
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			DrawSpeakersForMusic();

			m_view.StartButton.SetColor( new Color( 1, 1, 1, 0.2f + 0.5f * interpPctDone ) );

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 1 );
		}
	}

	private IEnumerator IntroStage2()
	{
		m_introStageStartTime = MusicTime;

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );
		// Snaps the background to rest, because stage 1 exits a frame before its eased value
		// reaches 0.
		m_view.BackgroundTransform.localPosition = Vector3.zero;
		Vector3 starsScale = Vector3.one;
		m_view.Glow.Hide( false );
		m_view.StartButton.SetColor( new Color( 1f, 1f, 1f, 0.7f ) );

		float pctDone = 0;
		while( pctDone < 1 )
		{
			// Stars scale linearly from 0.78 to 1, overlay alpha falls from 0.4 to 0.2, and the
			// glow alpha eases in from 0 to 1.
			float ss = 0.78f + ( 0.22f * pctDone );
			starsScale.x = ss;
			starsScale.y = ss;
			m_view.Stars.transform.localScale = starsScale;

			blackOverlayColor.a = 0.4f - ( 0.2f * pctDone );
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			float interpPctDone = GetInterpValue( INT_SSUp, pctDone );
			m_view.Glow.SetColor( new Color( 1, 1, 1, interpPctDone ) );

			DrawSpeakersForMusic();

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 2 );
		}
	}

	private IEnumerator IntroStage3()
	{
		m_introStageStartTime = MusicTime;

		// Holds glow and stars at their final values; this 0.18 s stage only continues the overlay
		// fade and the speaker drawing.
		m_view.Glow.SetColor( Color.white );
		m_view.Stars.transform.localScale = Vector3.one;

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );
		float pctDone = 0;
		while( pctDone < 1 )
		{
			blackOverlayColor.a = 0.4f - ( 0.2f * pctDone );
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			DrawSpeakersForMusic();

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 3 );
		}
	}

	private IEnumerator IntroStage4()
	{
		m_introStageStartTime = MusicTime;

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );

		m_view.WhiteFlash.gameObject.SetActiveRecursively( true );

		m_view.LogoLyric.gameObject.SetActiveRecursively( true );
		// The lyric logo rail starts 1/2.4 of the screen width to the left and eases to 0, while
		// the flash grey level falls from 0.7 to 0 on the same curve.
		float logoLyricXStart = m_screenModel.ScreenWidth / -2.4f;

		float pctDone = 0;
		while( pctDone < 1 )
		{
			blackOverlayColor.a = 0.4f - ( 0.2f * pctDone );
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			DrawSpeakersForMusic();

			float interpPctDone = GetInterpValue( INT_FSDown, pctDone );
			float whiteFlashColorVal = interpPctDone * 0.7f;
			m_view.WhiteFlash.SetColor( new Color( whiteFlashColorVal, whiteFlashColorVal, whiteFlashColorVal, 1 ) );

			m_view.LogoLyricRail.localPosition = new Vector3( logoLyricXStart * interpPctDone, 0, 0 );

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 4 );
		}
	}

	private IEnumerator IntroStage5()
	{
		m_introStageStartTime = MusicTime;

		m_view.WhiteFlash.Hide( true );
		Color blackOverlayColor = new Color( 1, 1, 1, 1 );

		m_view.LogoLegend.gameObject.SetActiveRecursively( true );
		// The legend rail mirrors the lyric rail from the right; the lyric rail is snapped to 0
		// first in case stage 4 stopped short of it.
		float logoLegendXStart = m_screenModel.ScreenWidth / 2.4f;

		m_view.LogoLyricRail.localPosition = Vector3.zero;

		float pctDone = 0;
		while( pctDone < 1 )
		{
			blackOverlayColor.a = 0.4f - ( 0.2f * pctDone );
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			DrawSpeakersForMusic();

			float interpPctDone = GetInterpValue( INT_FSDown, pctDone );
			float whiteFlashColorVal = interpPctDone * 0.7f;
			m_view.WhiteFlash.SetColor( new Color( whiteFlashColorVal, whiteFlashColorVal, whiteFlashColorVal, 1 ) );

			m_view.LogoLegendRail.localPosition = new Vector3( logoLegendXStart * interpPctDone, 0, 0 );

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 5 );
		}
	}

	private IEnumerator IntroStage6()
	{
		m_introStageStartTime = MusicTime;

		Color blackOverlayColor = new Color( 1, 1, 1, 1 );

		m_view.LogoLyric.gameObject.SetActiveRecursively( false );
		m_view.LogoLegend.gameObject.SetActiveRecursively( false );
		// Swaps the two halves for the combined logo; the flash now fades from full white instead
		// of 0.7.
		m_view.LogoCombined.gameObject.SetActiveRecursively( true );

		m_view.StartButton.SetColor( Color.white );

		float pctDone = 0;
		while( pctDone < 1 )
		{
			blackOverlayColor.a = 0.4f - ( 0.2f * pctDone );
			m_view.BlackOverlay.SetColor( blackOverlayColor );

			DrawSpeakersForMusic();

			float interpPctDone = GetInterpValue( INT_FSDown, pctDone );
			float whiteFlashColorVal = interpPctDone;
			m_view.WhiteFlash.SetColor( new Color( whiteFlashColorVal, whiteFlashColorVal, whiteFlashColorVal, 1 ) );

			yield return new WaitForEndOfFrame();

			pctDone = IntroStagePct( 6 );
		}
	}

	private IEnumerator IntroStage7()
	{
		m_introStageStartTime = MusicTime;

		// The overlay is gone for this last second, during which only the speakers follow the
		// beat.
		m_view.BlackOverlay.gameObject.SetActiveRecursively( false );

		while( IntroStagePct( 7 ) < 1 )
		{
			DrawSpeakersForMusic();
			yield return new WaitForEndOfFrame();
		}

		// play loop
		m_view.SpeakerAnimation.PlayAnim();
	}

	private void PlayIntroMusic()
	{
		m_audioSource.clip = m_introMusic;
		m_audioSource.Play();
	}

	/// <summary>
	/// Fraction of the stage's length elapsed since it began, clamped to 0..1; stage must be a
	/// valid index into m_stageLengths. With a length of 0.2 s, 0.05 s in gives 0.25.
	/// </summary>
	private float IntroStagePct( int stage )
	{
		return Mathf.Clamp( ( MusicTime - m_introStageStartTime ) / m_stageLengths[stage], 0f, 1f );
	}

	/// <summary>
	/// Seconds since Intro began, taken from Time.time rather than from the audio source's playback
	/// position.
	/// </summary>
	private float MusicTime
	{
		get
		{
			return Time.time - m_introStartTime;
		}
	}

	/// <summary>
	/// Piecewise-linear lookup over 16 equal segments, so the table needs at least 17 entries; a
	/// null or empty table returns val unchanged. For val 0.1: lVal is 1.6, the index 1 and the
	/// fraction 0.6, giving 0.4 × interp[1] + 0.6 × interp[2]. For val 1 the index is clamped to 15
	/// with fraction 1, giving interp[16].
	/// </summary>
	private float GetInterpValue( float[] interp, float val )
	{
		if( interp == null || interp.Length == 0 )
			return val;

		float lVal = val * 16;
		int ind0 = Mathf.Clamp( (int)lVal, 0, 15 );
		lVal -= ind0;
		return interp[ind0] * ( 1 - lVal ) + interp[ind0+1] * lVal;
	}

	private void DrawSpeakersForMusic()
	{
		// Music time in milliseconds plus 100 is compared against every beat to find the nearest
		// one; the search starts from 10000 ms.
		int musicMillis = (int)( MusicTime * 1000 ) + 100;

		float minDistMillis = 10000;
		for( int i = 0; i < m_introBeats.Length; i++ )
		{
			int slot = m_introBeats[i];
			int delta = Mathf.Abs( slot - musicMillis );
			if( delta < minDistMillis )
				minDistMillis = delta;
		}

		float anim_pct = 0;
		// Within 110 ms of a beat the pulse rises linearly to 1 at the beat, and it is 0
		// otherwise. At 0.5 s the shifted time is 600 ms, beat 627 is 27 ms away, and pct is about
		// 0.75, which SpeakerAnimation maps to slot 90.
		if( minDistMillis <= 110 )
		{
			anim_pct = 1f - ( minDistMillis / 110f );
		}

		m_view.SpeakerAnimation.DrawSpeakersAtPct( anim_pct );
	}
}
