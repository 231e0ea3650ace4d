/*
 * Drives the album screen. Start unlocks profile, minicut and illustration buttons from saved
 * boolean prefs, and OnClick dispatches on the clicked object's name, whose underscore-separated
 * numbers give the man and the image. Opening a date or ending illustration stores mIllustKey and
 * mManNo, which a later "story" click reads to fill Episode_Event's static fields before pushing
 * the episode scene. While SceneManager's mIsLoading is true, Update ignores Escape and the album
 * back flag; otherwise either one returns every profile to its default tab.
 */
using UnityEngine;
using System.Collections;

public class Elbum_Event : Scene {

	// 맨을 선택했을때 오픈되는 일러스트 (데이트,엔딩)
	public GameObject gObjIllust;

	// 프로필 선택했을때 오픈되는 미니컷
	public GameObject gObjMiniCut;
	
	// 프로필 목록 (시간,미니컷)
	public GameObject[] gObjProfileList;

	// 미니컷 목록 (시간,미니컷)
	public GameObject[] gObjMiniCutList;

	// 선택된 맨
	private int mManNo;

	// 선택된 일러스트 종류 (데이트,엔딩)
	private string mIllustKey = string.Empty; 

	// Use this for initialization
	void Start () {

		MonoSingleton<StartMain>.Instance.playBgm("01_myroom",false);
		checkOpenBtn();
	}

	void Update() {

		if (MonoSingleton<SceneManager>.Instance.mIsLoading) {
			return;
		}

		// The back flag is cleared before resetting, so one request resets the tabs once.
		if (Input.GetKeyDown(KeyCode.Escape) || MonoSingleton<SceneManager>.Instance.mAlbumBackPressed) {
			MonoSingleton<SceneManager>.Instance.mAlbumBackPressed = false;
			defaultContentsUI();
		}

	}

	/**
	 * 버튼 선택 및 특정 행동 체크
	 */
	public override void OnClick(GameObject gui) {

		// 선택한 데이트 or 엔딩 씬으로 이동할때 
		if ("story".Equals(gui.name)) {
				
			// mIllustKey holds whichever illustration was opened last; if none was, only the man
			// number and return scene are set below.
			if ("date".Equals(mIllustKey)) {
				Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.DATE;

				// 미니에피소드에 데이트 No
				int dateNo = 1;
				// Pairs of men share a mini-episode date number, e.g. man 5 gives 3; numbers
				// outside 1–6 keep the default 1.
				switch(mManNo) {
				case 1	:	//민혁
				case 6	:	//알렉세이
					dateNo = 1;
					break;
				case 2	:	//강
				case 5	:	//조
					dateNo = 3;
					break;
				case 3	:	//진
				case 4	:	//대호
					dateNo = 2;
					break;
				}

				Episode_Event.mSelectDateNo = dateNo;

			} else if ("ending".Equals(mIllustKey)) {
				Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.ENDING;
				Episode_Event.mHappyEndingFlag = true;
			}

			// 미니에피소드에 찾을 맨 No
			Episode_Event.mDataManNo = mManNo;
			// 돌아갈 scene name
			Episode_Event.mJoinSceneName = "scene_album";

			// 이동
			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);

		} 
		// 일러스트 저장
		else if ("save".Equals(gui.name)) {

			// Saves the texture behind the illustration currently shown, under that texture's own
			// name as a PNG.
			Texture2D getImg = gObjIllust.transform.FindChild("illust").GetComponent<UI2DSprite>().sprite2D.texture;

			ScreenshotManager.SaveImage(getImg, getImg.name, "png");
			
			MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get("ALBUM_SAVE"), null, null, false);

		}
		// "프로필 미니컷과 프로필 버튼간 전환
		else if (gui.name.IndexOf("Tab") >= 0) {
			defaultContentsUI();
		}
		// 프로필에 있는 미니컷 버튼 선택
		else if (gui.name.IndexOf("profileMinicut_") >= 0) {
			// Names are one-based: "profileMinicut_3" hides profile index 2 and shows minicut list
			// index 2.
			int selectNo = int.Parse(gui.name.Split('_')[1]);
			gObjProfileList[selectNo-1].SetActive(false);
			gObjMiniCutList[selectNo-1].SetActive(true);
		}
		// 미니컷 보기
		else if (gui.name.IndexOf("minicut_") >= 0) {

			// An inactive img child marks a locked minicut, so a notice pops up and nothing opens.
			if (!gui.transform.FindChild("img").gameObject.activeSelf) {
				string msg = Localization.Get("MAIN_GRADUATE_MINICUT");
				MonoSingleton<Popup>.Instance.OpenPopUP("Notice", msg, null, null, false);
				return;
			}

			mManNo = int.Parse(gui.name.Split('_')[1]);
			// For "minicut_2_5", man 2 and number 5 give the sprite "minicut_b2_5"; a number of 8
			// or more uses "minicut_n_1" whatever the man.
			int brightNo = int.Parse(gui.name.Split('_')[2]);
			string targetFindName = string.Empty;

			if (brightNo >= 8) {
				targetFindName = "minicut_n_1";
			} else {
				targetFindName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("minicut_b{0}_{1}",mManNo,brightNo).ToString();					
			}
			gObjMiniCut.transform.FindChild("minicut").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findMinicut(targetFindName);
			StartCoroutine(OpenMiniCut());

		}
		// 일러스트 (데이트, 엔딩) 보기
		else if ((gui.name.IndexOf("date_") >= 0 || gui.name.IndexOf("ending_") >= 0) && gui.transform.FindChild("img").gameObject.activeSelf) {

			// Only buttons with an active img reach here; "date_4" gives key "date", man 4 and the
			// sprite "illust_b4_date_2".
			mIllustKey = gui.name.Split('_')[0];
			mManNo = int.Parse(gui.name.Split('_')[1]);

			string targetFindName = string.Empty;
			
			if ("date".Equals(mIllustKey)) {
				targetFindName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("illust_b{0}_date_2",mManNo).ToString();
			} else if ("ending".Equals(mIllustKey)) {
				targetFindName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("illust_b{0}_end_2",mManNo).ToString();
			}

			gObjIllust.transform.FindChild("illust").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findIllustSprite(targetFindName);
			
			BecomeAdPlugin.Instance.hideBanner();
			gObjIllust.SetActive(true);
			// Marks loading so Update ignores Escape and back requests while the illustration is
			// up.
			MonoSingleton<SceneManager>.Instance.mIsLoading = true;
			gObjIllust.GetComponent<Animation>().Play("IllustOpen");

		}
		// 일러스트 보기 끄기
		else if ("illust".Equals(gui.name)) {
			// Tapping the opened illustration itself plays its close animation.
			gObjIllust.GetComponent<Animation>().Play("IllustClose");
		}
		
	}

	/**
	 * 버튼 오픈 체크
	 */
	private void checkOpenBtn() {
	
		// 프로필 수만큼 loop
		for (int i=0 ; i<gObjProfileList.Length ; i++) {
			
			//프로필에 표시할 보유한 미니컷
			bool isExistMinicut = false;

			//프로필에 표시할 미니컷 이미지 
			string getMinicutImgName = string.Empty;

			// 미니컷 획득했는지 체크
			for (int k=1 ; k<=8 ; k++) {
				
				// Keys join the MINICUT prefix, man number i+1 and k from 1 to 8, and the same
				// string names the child under "items", so gObjMiniCutList needs at least as many
				// entries as gObjProfileList.
				string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}",MonoSingleton<PlayerPrefsManager>.Instance.MINICUT,(i+1),k).ToString();
				if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(key)) {
					
					// The lowest-numbered unlocked minicut becomes the thumbnail on the profile.
					if (string.Empty.Equals(getMinicutImgName)) {
						getMinicutImgName = gObjMiniCutList[i].transform.FindChild("items").FindChild(key).FindChild("img").GetComponent<UISprite>().spriteName;
					}

					isExistMinicut = true;

					gObjMiniCutList[i].transform.FindChild("items").FindChild(key).FindChild("lock").gameObject.SetActive(false);
					gObjMiniCutList[i].transform.FindChild("items").FindChild(key).FindChild("img").gameObject.SetActive(true);
				}
			}

			// 미니컷이 존지하면 프로필 탭에 미니컷을 보여준다.
			if (isExistMinicut) {
				// The slot name "profileMinicut_{i+1}" is what OnClick parses to switch to this
				// man's minicut list.
				string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("profileMinicut_{0}", (i+1)).ToString();
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(key).FindChild("lock").gameObject.SetActive(false);
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(key).FindChild("img").GetComponent<UISprite>().spriteName = getMinicutImgName;
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(key).FindChild("img").gameObject.SetActive(true);
			}

			// 데이트 일러스트 존재
			string isExistDateIllust = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}",MonoSingleton<PlayerPrefsManager>.Instance.DATE_ILLUST, (i+1) ).ToString();
			// Unlocks the "date_{i+1}" button, whose name OnClick splits into key and man number.
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(isExistDateIllust)) {
				
				string findKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("date_{0}",(i+1)).ToString();
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(findKey).FindChild("lock").gameObject.SetActive(false);
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(findKey).FindChild("img").gameObject.SetActive(true);
			}

			// 엔딩 일러스트 존재
			string isExistEndingIllust = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}",MonoSingleton<PlayerPrefsManager>.Instance.ENDING_ILLUST, (i+1) ).ToString();
			// The ending button follows the same pattern under the ENDING_ILLUST prefix.
			if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(isExistEndingIllust)) {
				
				string findKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("ending_{0}",(i+1)).ToString();
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(findKey).FindChild("lock").gameObject.SetActive(false);
				gObjProfileList[i].transform.FindChild("illustGroup").FindChild(findKey).FindChild("img").gameObject.SetActive(true);
			}
			
		}
		
	}

	/**
	 * 앨범화면 초기화 (default 컨텐츠 오픈)
	 */
	private void defaultContentsUI() {
		
		// 프로필 탭을 먼저 보이게 하기
		for (int i=0; i<gObjProfileList.Length; i++) {
			// Restores the default view: profiles shown here, minicut lists hidden below.
			gObjProfileList[i].SetActive(true);
		}
		
		// 미니컷 탭은 숨기기
		for (int i=0; i<gObjMiniCutList.Length; i++) {
			gObjMiniCutList[i].SetActive(false);
		}
	}	

	// 미니컷 오픈 및 애니메이션 시간뒤 미니컷 끄기
	IEnumerator OpenMiniCut() {

		// Loading blocks Update's back handling while the minicut is open.
		MonoSingleton<SceneManager>.Instance.mIsLoading = true;

	 	gObjMiniCut.SetActive(true);
		gObjMiniCut.GetComponent<Animation>().Play("MiniCutOpen");
		
		// The minicut stays up for five seconds, then its close animation starts without a tap.
		yield return new WaitForSeconds(5.0f);
		
		gObjMiniCut.GetComponent<Animation>().Play("MiniCutClose");
		
	}	
	
	
}
