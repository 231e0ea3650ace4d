/*
 * Plays "intro1" on start and switches to "intro2" when the object named "notice" is clicked.
 */
using UnityEngine;

public class Intro_Notice : Scene
{
    public Animation introAni;

    void Start ()
    {
        introAni.Play("intro1");
    }

    public override void OnClick(GameObject gui)
    {
        if ("notice".Equals(gui.name))
        {
            introAni.Play("intro2");
        }
    }


}
