/*
 * Sends a user's store-signed purchase data and signature to the server so they can be verified
 * and credited.
 */
using UnityEngine;

public class GoldNoteStoreService : MonoBehaviour
{
	public static string PURCHASE_CREDIT_ANDROID = "purchaseCreditAndroid";
	
	public VerifyAndProcessPurchaseStateChangeRequest VerifyAndProcessPurchaseStateChanges(string uuid, string signedData, string signature)
	{
		TWRequestBuilder builder = new TWRequestBuilder(PURCHASE_CREDIT_ANDROID);
		// The UUID goes as a regular parameter, while the signed data and signature go as POST
		// parameters.
		builder.AddParam(TWParam.UUID, uuid).AddPostParam(TWParam.SIGNED_DATA, signedData).AddPostParam(TWParam.SIGNATURE, signature);
		return new VerifyAndProcessPurchaseStateChangeRequest(builder.Execute(), signedData, signature);
	}
}
