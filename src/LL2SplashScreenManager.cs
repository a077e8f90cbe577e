/*
 * Cycles through full-screen logo textures on the attached camera, showing each for
 * logoDisplayTime seconds with its matching background color, then loads the scene named
 * nextSceneName. backgroundColors needs at least as many entries as logoTextures.
 */
using UnityEngine;

public class LL2SplashScreenManager : MonoBehaviour, IView 
{
	public Texture[] logoTextures;
	public Color[] backgroundColors;
	public float logoDisplayTime;
	public string nextSceneName;
	
	private int currentLogo;
	private Rect displayRect;
	private float logoStartTime;
	
	void Awake()
	{
		currentLogo = -1;
		NextLogo();
	}
	
	void Update()
	{
		
		if (Time.time > logoStartTime + logoDisplayTime )
		{
			NextLogo();
		}
	}
	
	void OnGUI()
	{
		if ( currentLogo >= 0 && currentLogo < logoTextures.Length )
		{
			GUI.DrawTexture(displayRect, logoTextures[currentLogo]);
		}
	}
	
	public void NextLogo()
	{
		
		if ( ++currentLogo < logoTextures.Length ) 
		{
			
			float displayW = camera.pixelWidth, displayH = camera.pixelHeight;
			// displayW and displayH equal the camera size, so both offsets are zero; at 1024x768
			// the rect is (0, 0, 1024, 768).
			displayRect = new Rect( (camera.pixelWidth - displayW) / 2, (camera.pixelHeight - displayH) / 2, displayW, displayH );
			camera.backgroundColor = backgroundColors[currentLogo];
			logoStartTime = Time.time;
		}
		else
		{
			Debug.Log("LL2SplashScreenManager.NextLogo() - Out of logos, go to next scene.");
			
			Application.LoadLevel( nextSceneName );
		}
	}
}
