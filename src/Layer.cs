/*
 * Keeps each scene's list of open layers current: enabling a layer registers it with a scene and
 * disabling removes it. Static layers use the scene manager's last scene; others use the nearest
 * parent Scene. onEndLayer destroys or deactivates the object, and either way OnDisable then
 * removes it from the list.
 */
using UnityEngine;

public class Layer : MonoBehaviour {
	public bool isStatic;
	
	public bool defaultDestroy;
	
	public virtual void OnEnable () {
		if( isStatic ) {
			if ("scene_intro_main".Equals(MonoSingleton<SceneManager>.Instance.lastSceneName())) {
				BC21ADLib.HideADIcon();
			}
			
			MonoSingleton<SceneManager>.Instance.lastScene().addLayer(this);
		} else {
			GetComponentInParent<Scene>().addLayer(this);
		}
	}
	
	public virtual void OnDisable () {
		if( isStatic ) {
			// OnDisable checks for a null last scene, unlike OnEnable. With no current scene, a
			// static layer skips both the ad call and the removal.
			if ( MonoSingleton<SceneManager>.Instance.lastScene() != null) {
				if ("scene_intro_main".Equals(MonoSingleton<SceneManager>.Instance.lastSceneName()) && !"Notice".Equals(name) ) {
					BC21ADLib.ReqADIcon(true);
				}
				MonoSingleton<SceneManager>.Instance.lastScene().removeLayer(this);
			}	
		} else {
			GetComponentInParent<Scene>().removeLayer(this);
		}
	}
	
	public virtual void onEndLayer () {
		if( defaultDestroy ) {
			Destroy(gameObject);
		}
		else {
			gameObject.SetActive(false);
		}
	}
}
