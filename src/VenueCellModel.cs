/*
 * Inspector-set data for one venue cell: the venue, its thumbnail and the total stars needed to
 * unlock it.
 */
using UnityEngine;

public class VenueCellModel : MonoBehaviour, Model
{	
	public Venue m_venue;
	public Texture2D m_thumbnail;
	public int m_starsRequired;
	
	public Venue Venue { get { return m_venue; } }
	public Texture2D Thumbnail { get { return m_thumbnail; } }
	public int StarsRequired { get { return m_starsRequired; } }
}
