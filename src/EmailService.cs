/// <summary>
/// Platform email service; sending opens the native mail app rather than sending in the background.
/// </summary>
public interface EmailService
{
    /**
    * This is the method that should be called to open up the native email app, include a set
    * of email data, and show it to the user.
    * 
    * @param (to) (string): The email address the app should send the email to.
    * @param (subject) (string): The email subject line.
    * @param (body) (string): The main content of the email.
    */
    void SendEmail(string to, string subject, string body);



    /**
    * Checks to see if the device running this client is setup to send emails.
    */
    bool IsEmailClientSetup();

    /**
    * This is a convenience method that automatically sets the email to be sent to 
    * the Customer Service Representative. It should be used by all contact
    * us features within the application.
    * 
    * @param (gameName) (string): Name of the game as defined in game settings.
    * @param (handle) (string): This Player's online handle.
    * @param (version) (string): This player's version of the application.
    */
    void SendContactUsEmail(string gameName, string handle, string version);
}
