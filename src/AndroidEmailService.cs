/*
 * Sends email through the Android email composer; the contact-us variant adds username, device
 * model, operating system and revision to the body, and the client check always reports email as
 * available.
 */
using UnityEngine;

public class AndroidEmailService : EmailService
{
	public void SendEmail(string to, string subject, string body)
	{
		EtceteraAndroid.showEmailComposer(to, subject, body, false);
	}

	public bool IsEmailClientSetup()
	{
		return true;
	}
	
	public void SendContactUsEmail(string gameName, string handle, string version)
	{
		string body = string.Empty;
		body += "\r\n\r\nUsername: " + handle;
		body += "\r\nDevice: " + SystemInfo.deviceModel;
		body += "\r\nFirmware: " + SystemInfo.operatingSystem;
		body += "\r\nRevision: " + version;

		SendEmail(
			"support@game-help.example",
			"Contact QuavoVel - " + gameName,
			body
		);
	}
}
