/*
 * Contract for exporting the account and importing one from a string code.
 */
using UnityEngine;

public interface TransferAccountModel : CoLoadableModel {
	void ExportAccount();
	void ImportAccount(string code);
}
