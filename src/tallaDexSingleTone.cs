using UnityEngine;


/// <summary>
/// Holds one static instance per T. Instance stays null until Awake runs and never creates one.
/// </summary>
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
		// The first instance is kept. A later copy removes its whole GameObject.
		if (tallaDexSingleTone<T>.s_instance != null && tallaDexSingleTone<T>.Instance != this)
		{
			// Destroy duplicate singleton
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		// The instance is taken from a scene search rather than from this, and an error is logged
		// when none is found.
		tallaDexSingleTone<T>.s_instance = (T)GameObject.FindObjectOfType(typeof(T));

		if(tallaDexSingleTone<T>.s_instance == null)
		{
			Debug.LogError("an instance of " + typeof(T) +"is need in the scene, but ther is none.");
		}
	}
	
	// Awake does not run again when the object is enabled again, so the instance that OnDisable
	// cleared is restored here.
	protected virtual void OnEnable()
	{
		if (tallaDexSingleTone<T>.s_instance == null)
		{
			tallaDexSingleTone<T>.s_instance = GetComponent<T>();
		}
	}
	
	// Only the instance itself clears it; a duplicate that Awake destroys leaves it alone.
	protected virtual void OnDisable()
	{
		if (tallaDexSingleTone<T>.s_instance == this)
			tallaDexSingleTone<T>.s_instance = null;
	}
	
	/// <summary>
	/// This clears only for the live instance, so destroying a duplicate keeps the reference.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (tallaDexSingleTone<T>.s_instance == this)
			tallaDexSingleTone<T>.s_instance = null;
	}
}
