using UnityEngine;

/// <summary>
/// Uses the first instance found in the scene, or makes a new GameObject if there is none.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance = null;

    protected MonoSingleton()
    {

    }

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T; 

                if( m_Instance == null )
                {
                	T created = new GameObject( typeof(T).ToString(), typeof(T) ).GetComponent<T>();
                	bool initializedInAwake = m_Instance != null;
                	m_Instance = created;

                    if( m_Instance == null )
                    {
                        Debug.LogError( "Problem during the creation of " + typeof(T).ToString() );
                    }

					// A new instance is Initialized by its own Awake; it is Initialized here
					// only if Awake did not already do so.
					if (!initializedInAwake)
						m_Instance.Initialize();
                }
            }

            return m_Instance;
        }
    }

    private void Awake()
    {
		// Later copies do not replace the first instance, and they do not run Initialize.
		if (m_Instance == null) 
		{
			m_Instance = this as T;
			m_Instance.Initialize();
		}
    }

    public virtual void Initialize()
    {
        //  Awake 메서드를 통해 자동으로 호출
    }

	public virtual void OnApplicationQuit(){		
		// Cleared on quit so Instance will not hand out an object that is being destroyed.
		m_Instance = null;
	}
}
