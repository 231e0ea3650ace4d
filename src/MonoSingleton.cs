/*
 * Gives each subclass T one shared instance: Instance finds one in the scene or creates a new
 * GameObject, Awake adopts the first and destroys duplicates, and m_IsInit limits Init to one call
 * per object.
 */
using UnityEngine;

/// Singleton pattern for Monobehaviours
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	#region Members
	protected static T m_Instance = null;
	private bool m_IsInit = false;
	
	public static T Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;

				if(m_Instance == null)
				{
					Debug.LogWarning("No instance of " +typeof(T).ToString() + ", a temporary one is created.");
					m_Instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
					
					if(m_Instance == null)
					{
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
					}
				}
				// Awake may already have run Init on this instance; it runs once.
				if(!m_Instance.m_IsInit)
				{
					m_Instance.m_IsInit = true;
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}

	private void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this as T;
		}
		else if(m_Instance != this as T)
		{
			// A second T destroys its whole GameObject and returns before Init, so Init never runs
			// on it.
			Destroy(gameObject);
			return;
		}

		if(!m_IsInit)
		{
			m_IsInit = true;
			Init();
		}
	}
	#endregion
	
	virtual public void OnApplicationQuit()
	{
		// Clearing the static makes a later Instance read search again instead of returning the
		// destroyed object.
		m_Instance = null;
	}

	virtual public void Init()
	{
	}
}
