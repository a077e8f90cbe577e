/*
 * Spawns the prefab named by m_AvatarResource from Resources at a distant point. It waits until
 * the prefab's main-menu presenter reports loaded, or three seconds when there is none, then moves
 * it onto this object's position. The spawned instance is owned here and destroyed with this
 * object.
 */
using UnityEngine;
using System.Collections;

public class AvatarResourceLoader : MonoBehaviour 
{
    public string m_AvatarResource;

    private GameObject m_AvatarObj;

	void Start () 
    {
        StartCoroutine( LoadAvatar() );
	}

    void OnDestroy()
    {
        if ( m_AvatarObj != null )
        {
            Destroy( m_AvatarObj );
            m_AvatarObj = null;
            // Frees assets no longer referenced now that the instance is gone.
            Resources.UnloadUnusedAssets();
        }
    }
	
	IEnumerator LoadAvatar()
    {
		yield return StartCoroutine( DoLoadAvatar() );
	}
    IEnumerator DoLoadAvatar()
    {
        // Loading starts only at the end of the current frame.
        yield return new WaitForEndOfFrame();

        m_AvatarObj = Instantiate( Resources.Load( m_AvatarResource ) as GameObject, new Vector3( -100.0f, -100.0f, -100.0f ), Quaternion.identity ) as GameObject; // instantiate once done loading
        MainMenuAvatarPresenter avatarPresenterScript = m_AvatarObj.GetComponentInChildren<MainMenuAvatarPresenter>();

        if ( avatarPresenterScript != null )
        {
            while(!avatarPresenterScript.IsLoaded)
            {
                // Polls every 0.1 seconds rather than every frame.
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            yield return new WaitForSeconds(3.0f);
        }

        // World position already includes any parent's offset and the local position.
        Vector3 OriginalAvatarPos = this.gameObject.transform.position;  // world position of the loader

        m_AvatarObj.transform.position = OriginalAvatarPos;     // proper centering
	}
}
