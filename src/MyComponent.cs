 /*
  * Appends a line with MyName and JustSomething to the text of the object named "GUI Text" at
  * start.
  */
 using UnityEngine;

public class MyComponent: MonoBehaviour {
	
	public int JustSomething;
	public string MyName;
	
	// Use this for initialization
	void Start () {
		GUIText gui = GameObject.Find("GUI Text").GetComponent<GUIText>();
		string temp= gui.text;
		gui.text = temp + "\nComponent started! " + MyName + " [" + JustSomething + "]";
	}
}
