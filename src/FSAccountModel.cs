using System;
using System.Collections;
using System.IO;

using UnityEngine;

/// <summary>
/// The player's account: a UUID made on first use and kept in a file under persistentDataPath, not in
/// PlayerPrefs, which account transfers wipe. The server knows the account by it; an import ties it
/// to the imported account there.
/// </summary>
public class FSAccountModel : AbstractCoLoadableModel, AccountModel
{
	private const string ACCOUNT_FILE = "account.txt";

	private string m_uuid;

	public string UUID
	{
		get
		{
			if (m_uuid == null)
			{
				m_uuid = ReadOrCreateUUID();
			}
			return m_uuid;
		}
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		m_uuid = ReadOrCreateUUID();
		LoadSuccess();
		yield break;
	}

	protected override void DoUnload()
	{
	}

	private string ReadOrCreateUUID()
	{
		string path = Path.Combine(Application.persistentDataPath, ACCOUNT_FILE);
		if (!File.Exists(path))
		{
			File.WriteAllText(path, Guid.NewGuid().ToString());
		}
		return File.ReadAllText(path).Trim();
	}
}
