/*
 * Forwards input callbacks on this object to the Reciver GameObject through SendMessage, passing
 * this object as the argument, after first sending OnCreate once a receiver is set.
 */
using UnityEngine;
using System.Collections;


public class ClickEventReceiver : MonoBehaviour {

	public		GameObject	Reciver;
	private		string		RootName			= string.Empty;

	private void _SendMessage(string messageName)
	{
		if(Reciver == null)
		{
			Debug.LogWarning("Not Find Reciver:" + gameObject.name);
			return;
		}
		Reciver.SendMessage(messageName, gameObject);
	}

	void Awake()
	{
	}

	IEnumerator Start()
	{
		if(Reciver == null)
		{
			// RootName stays empty here, so this polls every Util.yieldTime seconds for an object
			// named "GUI@" and keeps polling for as long as none appears.
			while( true )
			{
				Reciver		= GameObject.Find("GUI@" + RootName);
				
				if(Reciver != null)	break;
				yield return new WaitForSeconds(Util.yieldTime);
			}
		}
		_SendMessage("OnCreate");
	}

	void OnClick()
	{
		_SendMessage("OnClick");
	}

	void OnPress(bool isPressed)
	{
		if(this.enabled == true)
		{
			if(isPressed == true)
			{
				_SendMessage("OnPress");
			}
			else
			{
				_SendMessage("OnRelease");
			}
		}
	}

	void OnActivate()
	{
	}
}
