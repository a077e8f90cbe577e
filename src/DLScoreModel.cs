/*
 * Holds the points, highest level and stars for a play. Setting Points always raises ScoreUpdated
 * with the delta and the previous value, even when the value is unchanged. AwardCred needs
 * InitWith first and adds half the points, rounded up, as silver stars: 7 points award 4.
 * ResetScore zeroes the points, raising the event, and sets the level back to 1 and the cred award
 * to -1.
 */
using UnityEngine;

public class DLScoreModel : ScoreModel {
	private int m_points;
	private MySilverStarsModel m_silverStarsModel;
	private int m_highestLevel = 1;
	private int m_credAward = -1;

	public DLScoreModel() : base() {}

	public event ValueUpdatedEventHandler<int> ScoreUpdated;

	public int Points {
		get { return m_points; }
		set {
			int bef = m_points;
			int delta = value - bef;
			m_points = value;
			if (ScoreUpdated != null) {
				ScoreUpdated(this, new ValueUpdatedEventArgs<int>(delta, bef));
			}
		}
	}

	public int HighestLevel {
		get { return m_highestLevel; }
		set {
			// Only raises the value; a lower level is ignored.
			if (value > m_highestLevel) {
				m_highestLevel = value;
			}
		}
	}

	public int Stars {
		get; set;
	}

	public int CredAwarded {
		get { return m_credAward; }
	}

	public void InitWith(MySilverStarsModel silverStarsModel) {
		m_silverStarsModel = silverStarsModel;
	}

	public int AwardCred() {
		int credAward = Mathf.CeilToInt(Points / 2F);
		m_silverStarsModel.AddQty(credAward);
		m_credAward = credAward;
		return m_credAward;
	}

	public void ResetScore() {
		Debug.Log ("[" + Time.time + "] " + this.GetType() + "::ResetScrore()");
		Points = 0;
		m_highestLevel = 1;
		m_credAward = -1;
	}
}
