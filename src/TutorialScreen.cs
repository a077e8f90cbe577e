/*
 * Navigation place for the tutorial screen, keyed "tutorial", with a single shared instance.
 */
using UnityEngine;

public class TutorialScreen : Place
{
    protected TutorialScreen()
        : base( "tutorial" )
    {
    }
    
    public static readonly TutorialScreen PLACE = new TutorialScreen();
}
