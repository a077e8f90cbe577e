/*
 * Abstract Unity component that binds both currency-service request types to MyGoldNotesRequest.
 */
using UnityEngine;

public abstract class GoldNoteService : MonoBehaviour, CurrencyService<MyGoldNotesRequest, MyGoldNotesRequest>
{
	public abstract MyGoldNotesRequest RequestMyQty(string uuid);
	public abstract MyGoldNotesRequest AddQty(string uuid, int qty);
}
