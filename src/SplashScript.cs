/*
 * Replaces the current scene with scene_intro_main over 0.5 seconds.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
  public void goNextScene()
  {
    MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_REPLACE , "scene_intro_main" , null , 0.5f);
  }
}
