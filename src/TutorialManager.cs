/*
 * Plays the tutorial movie on device builds, with no controls on the first run and cancellable by
 * touch on later runs, then goes to the main menu. In the editor it only sets the first-run flag.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static string FIRST_RUN_TUTORIAL = "FirstRunTutorial";
    
    private int m_afterMovieFrames;
    
    void Start()
    {
        if( !Application.isEditor )
        {
            if (PlayerPrefs.GetInt( FIRST_RUN_TUTORIAL ) != 1 )
            {
                PlayerPrefs.SetInt( FIRST_RUN_TUTORIAL, 1 );
                iPhoneUtils.PlayMovie("Tutorial.mp4", Color.black, iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.Fill);
            }
            else
            {
                iPhoneUtils.PlayMovie("Tutorial.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch, iPhoneMovieScalingMode.Fill);
            }
        }
        else
        {
            PlayerPrefs.SetInt( FIRST_RUN_TUTORIAL, 1 );
        }
    }

    void Update()
    {
        // The counter starts at 0 and is read before it is incremented, so the Update calls that
        // see 0, 1 and 2 wait, and the fourth call navigates.
        if (m_afterMovieFrames++ >= 3)
        {
            ServiceLocator.Get.GetService<AppController>().GoToPlace( MainMenuScreen.PLACE );
        }
    }
}
