/*
 * Two EmailService implementations. The iOS one builds a contact-us message from device details
 * and hands it to SendEmail, while the placeholder does nothing and reports no email client.
 */
using UnityEngine;

public class IOSEmailService : EmailService
{
	public IOSEmailService()
	{
	}

	public void SendEmail(string to, string subject, string body)
	{

	}

	public bool IsEmailClientSetup()
	{
		return false;
	}
	
	public void SendContactUsEmail(string gameName, string handle, string version)
	{
		// The body opens with two blank lines, followed by CRLF-separated lines for the handle,
		// device model, OS and revision.
		string body = string.Empty;
		body += "\r\n\r\nUsername: " + handle;
		body += "\r\nDevice: " + SystemInfo.deviceModel;
		body += "\r\nFirmware: " + SystemInfo.operatingSystem;
		body += "\r\nRevision: " + version;
		SendEmail("support@mail.example", "Contact QuavoVel - " + gameName, body);
	}
}

public class PlaceholderEmailService : EmailService
{
	public PlaceholderEmailService()
	{
	}

	public void SendEmail(string to, string subject, string body)
	{

	}

	public bool IsEmailClientSetup()
	{
		return false;
	}

	public void SendContactUsEmail(string gameName, string handle, string version)
	{

	}
}
