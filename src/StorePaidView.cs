/*
 * Paid tab view; it only has the list inherited from StoreSubviewView.
 */
using UnityEngine;

public class StorePaidView : StoreSubviewView
{
}
