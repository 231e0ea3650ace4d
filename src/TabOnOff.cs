/*
 * Plays the tab's open and close animations on clicks. tabOpen and tabClose swap which of two
 * buttons is visible.
 */
using UnityEngine;

public class TabOnOff : EventManager{
	public GameObject[] bnts;
	
	private bool mFirstTabFlag;

	public GameObject gObjShdowPanel;
	
	public override void OnClick(GameObject gui)
	{
		if("on".Equals(gui.name))
		{
			// The first "on" click plays ItemTabOpen1, and every later one plays ItemTabOpen3.
			if(!mFirstTabFlag){
				mFirstTabFlag = true;
				GetComponent<Animation>().Play("ItemTabOpen1");
			}else{
				GetComponent<Animation>().Play("ItemTabOpen3");
			}

		}
		else if("off".Equals(gui.name))
		{
			GetComponent<Animation>().Play("ItemTabOpen2");
		}
	}
	
	public void tabClose(){
		// bnts must hold at least two objects: index 0 is shown while the tab is closed, and index
		// 1 while it is open.
		bnts[0].SetActive(true);
		bnts[1].SetActive(false);
	}
	
	public void tabOpen(){
		gObjShdowPanel.SetActive (false);
		bnts[1].SetActive(true);
		bnts[0].SetActive(false);
	}
	
}
