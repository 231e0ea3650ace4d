/*
 * The same five empty GameObject handlers as EventManager, but on a MonoSingleton base, so a
 * subclass also gets one shared Instance.
 */
using UnityEngine;
using P31RestKit;


public class EventManagerSingleTone<T> : MonoSingleton<T> where T : MonoSingleton<T>
{
	public virtual void OnCreate(GameObject gui)		{}
	public virtual void OnClick(GameObject gui)			{}
	public virtual void OnPress(GameObject gui)			{}
	public virtual void OnRelease(GameObject gui)		{}
	public virtual void OnActivate(GameObject gui)		{}
}
