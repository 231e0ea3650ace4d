using UnityEngine;


public class tallaDexSingleTone<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T s_instance = null;

	public static T Instance
	{
		get
		{
			return s_instance;
		}
	}

	protected virtual void Awake()
	{
		if (tallaDexSingleTone<T>.s_instance != null && tallaDexSingleTone<T>.Instance != this)
		{
			// Destroy duplicate singleton
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		tallaDexSingleTone<T>.s_instance = (T)GameObject.FindObjectOfType(typeof(T));

		if(tallaDexSingleTone<T>.s_instance == null)
		{
			Debug.LogError("an instance of " + typeof(T) +"is need in the scene, but ther is none.");
		}
	}
	
	protected virtual void OnDisable()
	{
		tallaDexSingleTone<T>.s_instance = null;
	}
	
	protected virtual void OnDestroy()
	{
		tallaDexSingleTone<T>.s_instance = null;
	}
}
