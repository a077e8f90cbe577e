/*
 * Starts the app once, shortly after launch: the object survives scene loads, and on its fifth
 * Update it finds a ServiceLoader if none was assigned, loads every service, then calls
 * AppController.StartApp.
 */
using UnityEngine;

public class AppStartup : MonoBehaviour
{
	static private bool m_appStarted = false;

	public static bool APP_STARTED
	{
		get { return m_appStarted; }
	}

	public ServiceLoader m_serviceLoader = null;

	private int m_framesSinceStart = 0;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if( !m_appStarted )
		{
			if( m_framesSinceStart++ > 3 )
			{
				if( m_serviceLoader == null )
				{
					m_serviceLoader = FindObjectOfType( typeof( ServiceLoader ) ) as ServiceLoader;
				}

				m_appStarted = true;

				// force all services to load
				m_serviceLoader.LoadServices( false );

				// start the app
				ServiceLocator.Get.GetService<AppController>().StartApp();
			}
		}
	}

	public static void Init()
	{
		Application.LoadLevel( 0 );
	}
}
