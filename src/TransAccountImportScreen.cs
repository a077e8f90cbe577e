/*
 * Navigation place for the account import screen, keyed "transaccountimport", with a single shared
 * instance.
 */
using UnityEngine;

public class TransAccountImportScreen : Place
{
    protected TransAccountImportScreen() : base( "transaccountimport" )
    {
    }
    
    public static readonly TransAccountImportScreen PLACE = new TransAccountImportScreen();
}
