/*
 * Plays the end-of-song score tally. Showing the screen moves the three audio sources to the
 * listener and starts a coroutine chain that counts up score, cred and highest level in turn, then
 * reveals a Continue button that dispatches song completion. Unbinding stops every running
 * coroutine, hides the screen and returns the audio sources to their local origin.
 */
using UnityEngine;
using System.Collections;

public class DLScoreTallyPresenter : MBGenericViewComponentPresenter<DLGamePlayModel,DLScoreTallyView>
{
	public DLScoreTallyPresenter()
	{}
	
	#region MBGenericViewComponentPresenter
	public override void Go()
	{}
	
	
	public override void Bind()
	{}

	public override void Unbind()
	{
		StopAllCoroutines();			//very important, cancel all tallies
		
		ShowScreen(false);
		// Clearing the delegate keeps a later click from dispatching song completion after unbind.
		m_view.ContinueButton.SetValueChangedDelegate(null);
		m_view.CrowdAudio.transform.localPosition = Vector3.zero;
		m_view.TallyAudio.transform.localPosition = Vector3.zero;	
		m_view.CountAudio.transform.localPosition = Vector3.zero;
		m_view.CrowdAudio.Stop();
		m_view.TallyAudio.Stop();
	}
	#endregion
	
	public void ShowScreen(bool tf)
	{
		if(tf)	//show
		{
			m_view.gameObject.SetActiveRecursively(true);
			
			m_view.CrowdAudio.transform.position = m_view.ListenerTransform.position;
			m_view.TallyAudio.transform.position = m_view.ListenerTransform.position;
			m_view.CountAudio.transform.position = m_view.ListenerTransform.position;
			
			StartCoroutine(DoShowTally());
		}
		else
		{
			m_view.gameObject.SetActiveRecursively(false);
		}
	}

	IEnumerator DoShowTally()
	{		
		m_view.CrowdAudio.Play();
		yield return new WaitForEndOfFrame();
		m_view.ContinueButton.SetValueChangedDelegate(OnContinueButtonClicked);
		m_view.ContinueButton.Text = "Continue";
		// The button is wired and labelled here but stays hidden until all three fields have
		// finished.
		m_view.ContinueButton.Hide(true);		
		
		m_view.ScoreLabel.Text = "Score:";
		// Each field waits for the previous one through yield return StartCoroutine, so the three
		// counts run one after another.
		yield return StartCoroutine(TallyField(m_view.ScoreVal,this.Model.Score,2));
		
		m_view.CredLabel.Text = "Cred:";
		yield return StartCoroutine(TallyField(m_view.CredVal,this.Model.ScoreModel.CredAwarded,2));
		
		m_view.LevelLabel.Text = "Highest Level:";
		// The duration is half the level in seconds, so each step takes 0.5 s; for level 6 that is
		// six steps over 3 s.
		yield return StartCoroutine(CountField(m_view.LevelVal, this.Model.ScoreModel.HighestLevel, this.Model.ScoreModel.HighestLevel/2.0f));
		
		m_view.ContinueButton.Hide(false);
	}
	
	IEnumerator TallyField(SpriteText field, int toVal, float dur)
	{
		float endTime = Time.time + dur;
		m_view.TallyAudio.Play();
		while(Time.time < endTime)
		{
			// The value grows linearly with elapsed time: for toVal 1000 and dur 2, with 1 s left
			// it shows round((1 - 1/2) * 1000) = 500.
			int val = Mathf.RoundToInt((1.0f - (endTime - Time.time)/dur)*toVal);
			field.Text = val.ToString();
			yield return new WaitForEndOfFrame();
		}
		// The last frame in the loop can land short of toVal, so the exact value is set once time
		// runs out.
		field.Text = toVal.ToString();
		m_view.TallyAudio.Stop();
	}
	
	IEnumerator CountField(SpriteText field, int toVal, float dur)
	{
		// Shows 1 up to toVal with a count sound for each step; for toVal 0 or less the loop is
		// skipped and the field is set to toVal directly.
		for(int i = 1; (i <= toVal); i++)
		{
			m_view.CountAudio.Play();
			field.Text = i.ToString();
			yield return new WaitForSeconds(dur/((float)toVal));
		}
		field.Text = toVal.ToString();
	}
	
	void OnContinueButtonClicked(IUIObject o)
	{
		NotificationBus.Get.Dispatch(GamePlayNotifications.SONG_COMPLETE);		
	}
	
	IEnumerator WaitAndShowContinueButton(float secs)
	{
		yield return new WaitForSeconds(secs);
	}
}
