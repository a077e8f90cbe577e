/*
 * Model holding the region type string for one region tab.
 */
using System;

public class RegionTabModel : Model 
{
	private String m_regionType;
	
	public RegionTabModel(String regionType)
	{
		m_regionType = regionType;
	}
	
	public String RegionType
	{
		get { return m_regionType; }
	}
}
