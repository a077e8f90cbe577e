/*
 * Singleton place for the main menu, keyed by its string name.
 */
using UnityEngine;

public class MainMenuScreen : Place
{
    public static readonly MainMenuScreen PLACE = new MainMenuScreen();

    protected MainMenuScreen() : base("main_menu") { }
}
