/*
 * Gold-note pack configured in the Inspector. Its public fields are exposed read-only through the
 * GoldNotePackModel properties, with separate item IDs for the default store and the iOS store.
 */
using UnityEngine;

public class StubGoldNotePackModel : MonoBehaviour, GoldNotePackModel
{
	public int m_goldNotesQty;
	public string m_message;
	public float m_price;
	public string m_packItemId;
	public string m_packItemIdIOS;

	public int GoldNoteQty
	{
		get { return m_goldNotesQty; }
	}
	
	public string Message
	{
		get { return m_message; }
	}
	
	public float Price
	{
		get { return m_price; }
	}
	
	public string PackItemId
	{
		get { return m_packItemId; }
	}
	
	public string PackItemIdIOS
	{
		get { return m_packItemIdIOS; }
	}
}
