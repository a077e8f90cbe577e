/*
 * Declares the place singleton that identifies the pack details screen.
 */
using UnityEngine;

public class PackDetailsScreen : Place
{
    protected PackDetailsScreen() : base("pack_details") { }
    public static readonly PackDetailsScreen PLACE = new PackDetailsScreen();
}
