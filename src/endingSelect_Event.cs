using UnityEngine;

public class EndingSelect_Event : Scene {


	// 이벤트 감지될 item 
	public GameObject[] gObjItems;

	// Use this for initialization
	void Start () {
	
		checkEndingCharm();
	}
		

	/**
	 * 버튼 체크
	 */
	public override void OnClick(GameObject gui) {

		// ending_start
		if ("ending_start".Equals(gui.name)) {
			// The parent name is "xxx_N", and N is the man number that starts the ending.
			goEndingEpisode(int.Parse(gui.transform.parent.name.Split('_')[1]),true);
		}

	}


	/**
	 * 에피소드 씬으로 이동하며 시작 에피소드와 필요한 데이터 정의 
	 */
	private void goEndingEpisode(int menNo, bool endingFlag) {

		// A solo ending stores 0 here.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.ENDING_EPISODE_START, menNo);
		Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.ENDING;
		Episode_Event.mDataManNo = menNo;
		Episode_Event.mHappyEndingFlag = endingFlag;

		// 이동
		MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
		
	}	


	/**
	 * 엔딩 뷰어 오픈 여부 체크
	 */
	private void checkEndingCharm() {
		
		//포기했을 경우
		int cntGiveupEnding = 0;
		
		// 엔딩 기준 매력을 넘었을 경우 해제 가능
		int charmSum = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.LOOK_CHARM_SCORE);
		
		for (int i=0 ; i<gObjItems.Length ; i++) {
			
			string keyCharm = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}",MonoSingleton<PlayerPrefsManager>.Instance.CHARM_SCORE,(i+1)).ToString();
			int nowMenCharm = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(keyCharm);
			
			// 현재 남자중 탑 매력점수
			int nowLowCharm = charmSum + nowMenCharm;
			if (nowLowCharm >= int.Parse(MonoSingleton<Strings>.Instance.ENDING_TOTAL_CHARM[i])) {
				// Despite its name, this counts unlocked endings. Zero triggers the solo popup.
				++cntGiveupEnding;
				gObjItems[i].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}

		// 탑 매력으로 체크할 엔딩이 포기하는 엔딩밖에 없다면 엔딩 포기 팝업 체크
		if (cntGiveupEnding == 0) {

			string msg = Localization.Get("ENDING_SOLO-DESC");
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", msg, new Popup.CALLBACK (soloEndingCallBack), null, false);
			
		}		
		
	}
	
	// 솔로엔딩 팝업 콜백
	private void soloEndingCallBack(bool bOK, object caller) {
		// bOK is ignored, so either answer starts the solo ending with man 0 and no happy ending.
		goEndingEpisode(0, false);
	}
}
