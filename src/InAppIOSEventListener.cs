/*
 * Disabling this component calls DeActivateListeners, and both listener hooks are empty.
 */
using UnityEngine; 

public class InAppIOSEventListener : MonoBehaviour {

	void OnDisable() 
	{
		DeActivateListeners();
	}

	public void ActivateListeners() 
	{	
	} 

	public void DeActivateListeners()
	{	
	}
} 
