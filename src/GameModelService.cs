/*
 * Holds one shared GameModel as a registered service; Init does nothing.
 */
using UnityEngine;

public class GameModelService : MonoBehaviour, IService
{
	
	public GameModel GameModel
	{
		get;
		set;
	}

    public void Init()
    {
    }
}
