/*
 * Holds inspector-set venue cells; Venues returns a new list copy on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class VenueSelectionModel : MonoBehaviour, Model
{	
	public VenueCellModel[] m_venues;
	
	public List<VenueCellModel> Venues { get { return new List<VenueCellModel>(m_venues); } }
}
