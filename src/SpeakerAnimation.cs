/*
 * Draws a speaker pulse from a position between 0 and 1, using two lazily created copies of a
 * sprite prefab stacked on each other. Update loops the pulse while playing; otherwise callers
 * such as the intro drive DrawSpeakersAtPct directly.
 */
using UnityEngine;

public class SpeakerAnimation : MonoBehaviour {

	private static Color COLOR_WHITE = Color.white;
	/// <summary>
	/// (1/120) × 1000 × 10 × 8 gives about 666.7 ms per loop.
	/// </summary>
	private static float ANIM_LEN_MILLIS = (1.0f/120f)*1000*10*8;

	public PackedSprite m_speakerPrefab;
	
	public LLSpritePlacement m_blackSpeakerEdgeLeft;
	public LLSpritePlacement m_blackSpeakerEdgeRight;
	
	private bool m_playing = false;
	private float m_startTime;
	
	private PackedSprite m_speakerLayer1;
	private PackedSprite m_speakerLayer2;
	
	private bool m_blackEdgesInit;

	public void PlayAnim()
	{
		m_startTime = Time.time;
		m_playing = true;
	}
	
	public void StopAnim()
	{
		m_playing = false;
		m_startTime = 0;
	}
	
	public void Update()
	{
		if( !m_playing )
			return;
		
		// Elapsed time wraps at the loop length: 1000 ms in gives 333.3 / 666.7 = 0.5.
		float runTimeMillis = ( Time.time - m_startTime ) * 1000;
		float pctDone = ( runTimeMillis % ANIM_LEN_MILLIS ) / ANIM_LEN_MILLIS;
		
		DrawSpeakersAtPct( pctDone );
	}

	public void DrawSpeakersAtPct( float pct )
	{
		ShowBlackEdges();

		// pct maps to slots 0 to 120; below 60, layer 1 stays on frame 0 and layer 2 keeps
		// whatever the last call set.
		int speakerSlot = (int)( Mathf.Clamp( pct, 0, 1 ) * 120 );
		
		PackedSprite speakerLayer1 = SpeakerLayer1;
		PackedSprite speakerLayer2 = SpeakerLayer2;
		
		speakerLayer1.SetColor( COLOR_WHITE );

		float alphaSpeakerPct = 0;
		if( speakerSlot < 60 )
		{
			// The volume of the outer speaker doesn't change while the inner one movesback away from the user
			speakerLayer1.PlayAnim( 1, 0 );
			speakerLayer1.PauseAnim();
		}
		else
		{
			// Slots 60 to 120 become 0 to 60 and fold back past 30, so slot 100 gives 40, folded
			// to 20. The tens pick the frame pair and the units the layer 2 alpha: 25 shows frames
			// 2 and 3 with layer 2 at 0.5.
			int halfWayTime = speakerSlot - 60;
			if( halfWayTime > 30 )
			{
				// the last half of the animation we play in reverse
				halfWayTime = ( 60 - halfWayTime );
			}

			int speaker1Slot = (int)Mathf.Floor( halfWayTime / 10 );
			alphaSpeakerPct = ( halfWayTime % 10 ) / (float)10;

			speakerLayer1.PlayAnim( 1, speaker1Slot );
			speakerLayer1.PauseAnim();

			speakerLayer2.PlayAnim( 1, speaker1Slot + 1 );
			speakerLayer2.PauseAnim();

			// fade in one on one side, fade out on the next
			speakerLayer2.SetColor( new Color( 1, 1, 1, alphaSpeakerPct ) );
		}
	}

	private PackedSprite SpeakerLayer1{ get{ if( m_speakerLayer1 == null ) { m_speakerLayer1 = NewSpeaker();m_speakerLayer1.transform.localPosition = Vector3.zero; } return m_speakerLayer1; } }
	/// <summary>
	/// Layer 2 sits 0.05 lower on z than layer 1.
	/// </summary>
	private PackedSprite SpeakerLayer2{ get{ if( m_speakerLayer2 == null ) { m_speakerLayer2 = NewSpeaker();m_speakerLayer2.transform.localPosition = new Vector3( 0, 0, -0.05f ); } return m_speakerLayer2; } }

	private PackedSprite NewSpeaker()
	{
		PackedSprite speaker = ( Instantiate( m_speakerPrefab.gameObject ) as GameObject ).GetComponent<PackedSprite>();
		speaker.transform.parent = transform;
		return speaker;
	}

	private void ShowBlackEdges()
	{
		// Shows the edge sprites once, skipping any that are unassigned.
		if( !m_blackEdgesInit )
		{
			if( m_blackSpeakerEdgeLeft != null )
				m_blackSpeakerEdgeLeft.ManagedObject.Hide( false );
			if( m_blackSpeakerEdgeRight != null )
				m_blackSpeakerEdgeRight.ManagedObject.Hide( false );

			m_blackEdgesInit = true;
		}
	}
}
