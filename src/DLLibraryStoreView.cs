/*
 * Store subview type used as the library tab's view.
 */
using UnityEngine;

public class DLLibraryStoreView : StoreSubviewView
{
}
