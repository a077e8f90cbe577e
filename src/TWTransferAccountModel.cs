using System.Collections;

using UnityEngine;

/// <summary>
/// Moves the account between devices through the server: exportAccount answers a code for this
/// account, and importAccount with that code on another device gives that device's UUID the account.
/// The outcome goes out as a TRANSFER_ACCOUNT_* notification: an export success carries the code, an
/// import error the server's error code (101 same device, 102 unknown code; 0 when there is none).
/// </summary>
public class TWTransferAccountModel : AbstractCoLoadableModel, TransferAccountModel
{
	public static string EXPORT_ACCOUNT = "exportAccount";
	public static string IMPORT_ACCOUNT = "importAccount";

	public void ExportAccount()
	{
		StartCoroutine(Transfer(new TWRequestBuilder(EXPORT_ACCOUNT),
			LLNotifications.TRANSFER_ACCOUNT_EXPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_EXPORT_ERROR));
	}

	public void ImportAccount(string code)
	{
		StartCoroutine(Transfer(new TWRequestBuilder(IMPORT_ACCOUNT).AddParam("code", code),
			LLNotifications.TRANSFER_ACCOUNT_IMPORT_SUCCESS, LLNotifications.TRANSFER_ACCOUNT_IMPORT_ERROR));
	}

	private IEnumerator Transfer(TWRequestBuilder b, LLNotifications success, LLNotifications failure)
	{
		TransferAccountRequest req = new TransferAccountRequest(
			b.AddParam(TWParam.UUID, ServiceLocator.Get.GetService<AccountModel>().UUID).Execute());
		yield return StartCoroutine(req.Execute(this));

		if (req.IsError)
		{
			NotificationBus.Get.Dispatch(failure, TWUtils.ParseInt(req.Error));
		}
		else
		{
			NotificationBus.Get.Dispatch(success, req.Code);
		}
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		LoadSuccess();
		yield break;
	}

	protected override void DoUnload()
	{
	}
}
