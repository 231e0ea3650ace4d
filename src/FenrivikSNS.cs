using UnityEngine;

public class FenrivikSNS : MonoBehaviour {

	public static FenrivikSNS instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType<FenrivikSNS>();
				if( _instance == null )
				{
					GameObject go=new GameObject();
					go.name="FenrivikSNS";
					_instance = go.AddComponent<FenrivikSNS>();
				}
			}
			return _instance;
		}
	}
	
	static private FenrivikSNS _instance;

	public void sendFacebook()
	{

	}

	private void OnInitComplete()
	{

	}

}
