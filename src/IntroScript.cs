/*
 * Plays the intro effect sound and replaces the current scene with one of two intro scenes over
 * 0.5 seconds.
 */
using UnityEngine;

public class IntroScript : MonoBehaviour
{	
	public void shutterSound()
	{
		MonoSingleton<StartMain>.Instance.playEffect("se_intro" , false);
	}

	public void goNextScene( int type )
	{
		string sceneName = string.Empty;
		// Any type other than 1 or 2 passes an empty scene name.
		if(type == 1) sceneName = "scene_intro";
		if(type == 2) sceneName = "scene_intro_main";

		MonoSingleton<SceneManager>.Instance.action( SceneManager.ACTION.ACTION_REPLACE , sceneName , null , 0.5f);
	}

}
