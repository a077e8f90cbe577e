/*
 * Navigation place for the account transfer hub, keyed "transaccount", with a single shared
 * instance.
 */
using UnityEngine;

public class TransAccountScreen : Place
{
    protected TransAccountScreen()
        : base( "transaccount" )
    {
    }
    
    public static readonly TransAccountScreen PLACE = new TransAccountScreen();
}
