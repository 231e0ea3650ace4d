/*
 * Empty virtual handlers that take the sending GameObject; subclasses override only the GUI
 * messages they need.
 */
using UnityEngine;
using P31RestKit;

public class EventManager : MonoBehaviour
{
	public virtual void OnCreate(GameObject gui)		{}
	public virtual void OnClick(GameObject gui)			{}
	public virtual void OnPress(GameObject gui)			{}
	public virtual void OnRelease(GameObject gui)		{}
	public virtual void OnActivate(GameObject gui)		{}
}
