/*
 * Renders dialog rows on a story screen. It handles background swaps with fades, sound, camera
 * shake and zoom, illust and mini cut or popup panels, the three-way choice group, the speaker and
 * talk labels, and the placement, entrance moves and focus of up to two characters per row.
 * Callers run one row at a time and yield on its coroutines in order. State carried across rows
 * includes whether the first background has been set, the camera's current zoom number, a
 * front/back flag per man slot, and a move round counter that stops stale entrance moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryManager : MonoBehaviour {
		
		public Episode_SelectGroup mEpisodeSelectGroup;

		public GameObject gObjBackGround;
		public GameObject[] gObjMans;
		public UILabel uiLabelName;
		public UILabel uiLabelTalk;
		public GameObject gObjSelectGroup;
		public GameObject gObjIllust;
		public GameObject gObjMiniPopup;
		public GameObject gObjMiniCut;
		public Camera[] mCameras;

		/// <summary>
		/// Slot positions 0, 1 and 2 map to left, center and right; the two over positions lie
		/// beyond them at ±650 and are used as start or end points of entrance and exit moves.
		/// </summary>
		private Vector3 mVecLeftOver = new Vector3(-650f, 0f, 0f);
		private Vector3 mVecLeft = new Vector3(-200f,0f,0f);
		private Vector3 mVecCenter = new Vector3(0f,0f,0f);
		private Vector3 mVecRight = new Vector3(200f,0f,0f);
		private Vector3 mVecRightOver = new Vector3(650f, 0f, 0f);

		/// <summary>
		/// One flag per man slot, indexed as in findManAniFlag; true means the character counts as
		/// in front, so setManAni is called only when this flag must change.
		/// </summary>
		private bool[] mManFrontBackFlag = new bool[6]{true,true,true,true,true,true};
		/// <summary>
		/// True until the first background is set; that first set is immediate, and later ones go
		/// through StartMain's fadeIn and fadeOut.
		/// </summary>
		public bool mBasicBackground = true;
		/// <summary>
		/// Current zoom in the row's ani encoding (2 zoom in, 3 zoom out, 4 normal); starts at 4.
		/// </summary>
		private int mCameraZoomNo = 4;
		/// <summary>
		/// Raised by each CharacterDirection; a CharacterMove started before that stops at its next
		/// step.
		/// </summary>
		private int mMoveRound = 0;

		public IEnumerator OpenMiniCut(string spriteName){
			gObjMiniCut.SetActive(false);
			gObjMiniCut.transform.FindChild("minicut").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findMinicut(spriteName);
			gObjMiniCut.SetActive(true);
			gObjMiniCut.GetComponent<Animation>().Play("MiniCutOpen");

			yield return new WaitForSeconds(2f);

			// The close animation is only started here, so a caller yielding on this coroutine
			// resumes after about two seconds while closing is still playing; OpenMiniPopup
			// behaves the same way.
			gObjMiniCut.GetComponent<Animation>().Play("MiniCutClose");
		}

		public IEnumerator OpenMiniPopup(string spriteName){
			gObjMiniPopup.SetActive(false);
			gObjMiniPopup.transform.FindChild("symbol").FindChild("img").GetComponent<UISprite>().spriteName = spriteName;
			gObjMiniPopup.SetActive(true);
			gObjMiniPopup.GetComponent<Animation>().Play("MiniPopupOpen");

			yield return new WaitForSeconds(2f);

			gObjMiniPopup.GetComponent<Animation>().Play("MiniPopupClose");
		}

		public IEnumerator Background(DialogTable mStory_data){
			// Clears both labels and hides all men first, so the previous row's characters and
			// text are not shown over the new background.
			uiLabelName.text = string.Empty;
			uiLabelTalk.text = string.Empty;
			defaultCharacterOff();

			if(mBasicBackground){
				mBasicBackground = false;
				gObjBackGround.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findBackground(mStory_data.background);
			}else{
				yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn());
				// A visible illust panel is hidden while the screen is faded, so it does not stay
				// over the new background.
				if(gObjIllust != null && gObjIllust.activeSelf){
					gObjIllust.SetActive(false);
				}
				gObjBackGround.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findBackground(mStory_data.background);
				yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut());
			}
		}

		/// <summary>
		/// Used by OpenIllust for part-1 illusts; it always goes through the fades and leaves
		/// mBasicBackground unchanged.
		/// </summary>
		public IEnumerator Background(Sprite bgSprite){
			yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeIn());
			gObjBackGround.GetComponent<UI2DSprite>().sprite2D = bgSprite;
			yield return StartCoroutine(MonoSingleton<StartMain>.Instance.fadeOut());
		}

		public void SetAniEffect(DialogTable story_data){
			// Shake runs on cameras 0 and 2. Values 2–4 play a zoom clip on camera 1, and only
			// when the value differs from the stored zoom.
			switch(story_data.ani){
				case 1: //shake
					mCameras[0].GetComponent<CameraShake>().PlayCameraShake();
					mCameras[2].GetComponent<CameraShake>().PlayCameraShake();
					break;
				case 2: //ZoomIn
				case 3: //ZoomOut
				case 4: //Normal
					if(mCameraZoomNo != story_data.ani){
						string aniName = findCameraAniName(mCameraZoomNo, story_data.ani);
						mCameras[1].GetComponent<Animation>().Play(aniName);
					}
					break;
			}
		}

		/// <summary>
		/// Picks the transition clip for the previous and new zoom numbers and stores the new
		/// number, e.g. previous 4 and new 2 give NormalFromZoomIn. Pairs not listed return an
		/// empty name but still update mCameraZoomNo.
		/// </summary>
		private string findCameraAniName(int prevNo, int nowNo){
			string retAniName = string.Empty;

			switch(prevNo){
				case 2:
					switch(nowNo){
						case 3: retAniName = "ZoomInFromZoomOut"; break;
						case 4: retAniName = "ZoomInFromNormal"; break;
					}
				break;

				case 3:
					switch(nowNo){
						case 2: retAniName = "ZoomOutFromZoomIn"; break;
						case 4: retAniName = "ZoomOutFromNormal"; break;
					}
				break;

				case 4:
					switch(nowNo){
						case 2: retAniName = "NormalFromZoomIn"; break;
						case 3: retAniName = "NormalFromZoomOut"; break;
					}
				break;
			}
			
			mCameraZoomNo = nowNo;
			return retAniName;
		}

		public void ChangeBackground(string background){
			// Sets the sprite at once without fades and marks the first background as done, so
			// later Background calls fade.
			mBasicBackground = false;
			gObjBackGround.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findBackground(background);
		}
		
		public void OpenIllust(DialogTable mStory_data){
			// The part number is the fourth underscore-separated field of the illust name, e.g.
			// a_b_c_2 gives 2; fewer than four fields, or a non-number there, throws. Part 1
			// becomes the background, and any other part opens the illust panel.
			int illustPartNo = int.Parse(mStory_data.illust.Split(new char[]{'_'})[3]);
			if(illustPartNo == 1){
				StartCoroutine(Background(MonoSingleton<StartMain>.Instance.findIllustSprite(mStory_data.illust)));
			}else{
				string aniName = string.Empty;
				if(Episode_Event.mHappyEndingFlag){
					aniName = "IllustEndingOpen";
				}else{
					aniName = "IllustOpen";
				}

				string btnLabelText = string.Empty;
				// Date scenes get the return label. Ending scenes get the first-scene label,
				// unless the episode was joined from the album scene, which gets the OK label.
				// Other states leave the button text empty.
				switch(Episode_Event.mNowSceneData){
					case Episode_Event.SCENE_DATA.DATE:
						btnLabelText = Localization.Get("GO_RETURN");
						break;

					case Episode_Event.SCENE_DATA.ENDING:
						btnLabelText = Localization.Get("GO_FIRST-SCENE");
						if("scene_album".Equals(Episode_Event.mJoinSceneName)){
							btnLabelText = Localization.Get("COMMON_OK");
						}
						break;
				}

				gObjIllust.transform.FindChild("btnGroup").FindChild("ending").FindChild("Label").GetComponent<UILabel>().text = btnLabelText;
				gObjIllust.transform.FindChild("illust").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<StartMain>.Instance.findIllustSprite(mStory_data.illust);

				// ObjectOnOff shows the banner again when its illust flag is set and its object is
				// switched off.
				BecomeAdPlugin.Instance.hideBanner();

				gObjIllust.SetActive(true);
				gObjIllust.GetComponent<Animation>().Play(aniName);
			}
		}

		public void SetTalkAndName(DialogTable mStory_data){
			string name = string.Empty;
			string dialog = string.Empty;
			string userName = StartMain.USER_NAME;

			// name_1 takes priority over name_2. Tag type 0 blanks both labels. The USER_NAME
			// token in either text is replaced with the stored name, e.g. "Hi USER_NAME" with name
			// abc becomes "Hi abc".
			if(!string.Empty.Equals(mStory_data.name_1)){
				name = mStory_data.name_1;
			}else if(!string.Empty.Equals(mStory_data.name_2)){
				name = mStory_data.name_2;
			}

			if(mStory_data.tag_type != 0){
				dialog = mStory_data.line_0;
			}else{
				name = string.Empty;
				dialog = string.Empty;
			}

			dialog = dialog.Replace("USER_NAME", userName);
			name = name.Replace("USER_NAME", userName);

			uiLabelName.text = name;
			uiLabelTalk.text = dialog;
		}

		public void SelectGroup(DialogTable mStory_data, int manNo){
			gObjSelectGroup.transform.FindChild("select_1").FindChild("txt").GetComponent<UILabel>().text = mStory_data.line_0;
			gObjSelectGroup.transform.FindChild("select_2").FindChild("txt").GetComponent<UILabel>().text = mStory_data.line_1;
			gObjSelectGroup.transform.FindChild("select_3").FindChild("txt").GetComponent<UILabel>().text = mStory_data.line_2;

			gObjSelectGroup.transform.FindChild("select_1").FindChild("point").GetComponent<UILabel>().text = mStory_data.favorPoint_0.ToString();
			gObjSelectGroup.transform.FindChild("select_2").FindChild("point").GetComponent<UILabel>().text = mStory_data.favorPoint_1.ToString();
			gObjSelectGroup.transform.FindChild("select_3").FindChild("point").GetComponent<UILabel>().text = mStory_data.favorPoint_2.ToString();

			// Finds the choice with the highest favor point; ties keep the earlier choice, and if
			// no point is above 0, choice 0 is kept. E.g. points 3, 5, 5 give index 1, passed on
			// as choice 2.
			int[] pointArr = {mStory_data.favorPoint_0, mStory_data.favorPoint_1, mStory_data.favorPoint_2};
			int maxPoint = 0;
			int maxSelectNo = 0;

			for(int i = 0; i < pointArr.Length; i++){
				if(maxPoint < pointArr[i]){
					maxPoint = pointArr[i];
					maxSelectNo = i;
				}
			}

			mEpisodeSelectGroup.SetSelectGroupParam(manNo, maxSelectNo+1);

			gObjSelectGroup.SetActive(true);
		}

		public void PlaySound(DialogTable story_data){
			if(!string.Empty.Equals(story_data.soundEffect)){
				MonoSingleton<StartMain>.Instance.playEffect(story_data.soundEffect, false);
			}
			if(!string.Empty.Equals(story_data.bgm)){
				MonoSingleton<StartMain>.Instance.playBgm(story_data.bgm, false);
			}
		}

		// 캐릭터의 위치 , 액션 설정
		public IEnumerator SetCharacter(DialogTable story_data){
			// Hides every man first, so only the characters listed in this row are visible after
			// placement.
			defaultCharacterOff();

			List<Hashtable> tempObjList = findCharacterObject(story_data);
			GameObject tempCharacter = null;

			// Tag types 1–4 use animated entrances, and any other type places characters directly
			// at their slot.
			if(story_data.tag_type == 1 || story_data.tag_type == 2 || story_data.tag_type == 3 || story_data.tag_type == 4){ //archive,select,popup
				yield return StartCoroutine(CharacterDirection(tempObjList, story_data.tag_type)); //캐릭터가 등장하는 연출
			}else{ //default
				for(int i = 0; i < tempObjList.Count; i++){
					Hashtable table = tempObjList[i];
					tempCharacter = table["gameObj"] as GameObject;	
					int tempPos = (int) table["chrPos"];

					if(tempCharacter != null){
						setCharacterVec(tempCharacter, tempPos);
						tempCharacter.SetActive(true);
					}
				}
			}

			// chrFocus 0 sends everyone back; 1 brings the first listed character forward and
			// sends the second back; 2 is the reverse; 3 brings everyone forward. A negative value
			// marks each character as front and resets its transform without animating. A zoom
			// animation plays only when the stored flag differs; a character already in front just
			// gets its transform reset.
			for(int i = 0; i < tempObjList.Count; i++){ //focus
				Hashtable table = tempObjList[i];
				tempCharacter = table["gameObj"] as GameObject;
				string faceName = (string) table["faceName"];

				if(tempCharacter != null){
					if(story_data.chrFocus >= 0){
						bool tempFlag = findManAniFlag(tempCharacter.name);

						switch(story_data.chrFocus){
							case 0:
								tempCharacter.GetComponent<UIPanel>().depth = 3; //변경
								if(tempFlag){
									setManAni(tempCharacter, false);
								}
								break;
							case 1:
								if(i == 0){
									tempCharacter.GetComponent<UIPanel>().depth = 4;
									if(!tempFlag){
										setManAni(tempCharacter, true);
									}else{
										defaultManTransform(tempCharacter);
									}
								}else{
									tempCharacter.GetComponent<UIPanel>().depth = 3; //변경
									if(tempFlag){
										setManAni(tempCharacter, false);
									}
								}
								break;
							case 2:
								if(i == 0){
									tempCharacter.GetComponent<UIPanel>().depth = 3; //변경
									if(tempFlag){
										setManAni(tempCharacter, false);
									}
								}else{
									tempCharacter.GetComponent<UIPanel>().depth = 4;
									if(!tempFlag){
										setManAni(tempCharacter, true);
									}else{
										defaultManTransform(tempCharacter);
									}
								}
								break;
							case 3:
								tempCharacter.GetComponent<UIPanel>().depth = 4;
								if(!tempFlag){
									setManAni(tempCharacter, true);
								}else{
									defaultManTransform(tempCharacter);
								}
								break;
						}
					}else{
						setManAniFlag(tempCharacter.name, true);
						defaultManTransform(tempCharacter);
					}

					if(!string.Empty.Equals(faceName)){
						// Faces b1–b6 swap the static face for the animated face object, s_g1 and
						// s_g2 leave both as they are, and any other name becomes the static face
						// sprite.
						if("b1".Equals(faceName) || "b2".Equals(faceName) || "b3".Equals(faceName) || "b4".Equals(faceName) || "b5".Equals(faceName) || "b6".Equals(faceName)){
							tempCharacter.transform.FindChild("AniObj").FindChild("face").gameObject.SetActive(false);
							tempCharacter.transform.FindChild("AniObj").FindChild("face_ani").gameObject.SetActive(true);
						}else if("s_g1".Equals(faceName) || "s_g2".Equals(faceName)){ //생략

						}else{
							tempCharacter.transform.FindChild("AniObj").FindChild("face").gameObject.SetActive(true);
							tempCharacter.transform.FindChild("AniObj").FindChild("face_ani").gameObject.SetActive(false);
							tempCharacter.transform.FindChild("AniObj").FindChild("face").GetComponent<UISprite>().spriteName = faceName;
						}
					}
				}
			}
		}

		private void setManAni(GameObject gObj, bool flag){
			// The object named other never animates, and its flag is not stored.
			if(!"other".Equals(gObj.name)){
				Animation chrObjAnimation = gObj.transform.FindChild("AniObj").GetComponent<Animation>();
				if(flag){
					chrObjAnimation.Play("ManZoomFront");
				}else{
					chrObjAnimation.Play("ManZoomBack");
				}
				setManAniFlag(gObj.name, flag);
			}
		}

		private bool findManAniFlag(string chrObjName){
			// Names not listed fall to index 0, so they read the first slot's flag; setManAniFlag
			// maps names the same way.
			int manNo = 0;
			if("Dohyeon".Equals(chrObjName)){ 		manNo = 0;
			}else if("Yeolmae".Equals(chrObjName)){ 	manNo = 1;
			}else if("Hajun".Equals(chrObjName)){ 	manNo = 2;
			}else if("Ino".Equals(chrObjName)){ 		manNo = 3;
			}else if("ParkJin".Equals(chrObjName)){ 	manNo = 4;
			}else if("Haemin".Equals(chrObjName)){ 	manNo = 5;
			}

			return mManFrontBackFlag[manNo];
		}

		private void setManAniFlag(string chrObjName, bool flag){
			int manNo = 0;
			if("Dohyeon".Equals(chrObjName)){ 		manNo = 0;
			}else if("Yeolmae".Equals(chrObjName)){ 	manNo = 1;
			}else if("Hajun".Equals(chrObjName)){ 	manNo = 2;
			}else if("Ino".Equals(chrObjName)){ 		manNo = 3;
			}else if("ParkJin".Equals(chrObjName)){ 	manNo = 4;
			}else if("Haemin".Equals(chrObjName)){ 	manNo = 5;
			}

			mManFrontBackFlag[manNo] = flag;
		}

		// 캐릭터가 나오는 연출 처리
		private IEnumerator CharacterDirection(List<Hashtable> objList, int tag_type){
			mMoveRound++;

			for(int i = 0; i < objList.Count; i++){
				Hashtable table = objList[i];
				GameObject tempCharacter = table["gameObj"] as GameObject;	
				if(tempCharacter == null) continue;
				int tempPos = (int) table["chrPos"];
				Vector3 newVec = new Vector3(0f,0f,0f);

				switch(tempPos){
					case 0:
						newVec = mVecLeft;
						break;
					case 1:
						newVec = mVecCenter;
						break;
					case 2:
						newVec = mVecRight;
						break;
				}

				setManAniFlag(tempCharacter.name, true);

				// Tag 1 moves the first character from where it stands, brings the second in from
				// the right over position, and waits for the second. Tag 2 moves the first to
				// center and the second out to the right over position, waiting for that. Tag 3
				// starts the characters from the over positions toward their slots without
				// waiting. Tag 4 sends them out to the over positions without waiting. With a
				// single character, nothing is awaited. i counts list entries, so if the first
				// entry has no object, the second is still handled as second.
				switch(tag_type){
					case 1:  //archive
						tempCharacter.SetActive(true);

						if(i == 0){
							StartCoroutine(CharacterMove(tempCharacter, newVec));
						}else{
							tempCharacter.transform.localPosition = mVecRightOver;
							yield return StartCoroutine(CharacterMove(tempCharacter, newVec));
						}

						break;

					case 2: //select
						if(i == 0){
							newVec = mVecCenter;
							StartCoroutine(CharacterMove(tempCharacter, newVec));
						}else{
							newVec = mVecRightOver;
							yield return StartCoroutine(CharacterMove(tempCharacter, newVec));
						}
						break;

					case 3: //popup
						tempCharacter.SetActive(true);

						if(i == 0){
							tempCharacter.transform.localPosition = mVecLeftOver;
						}else{
							tempCharacter.transform.localPosition = mVecRightOver;
						}
						StartCoroutine(CharacterMove(tempCharacter, newVec));
						break;

					case 4: //hit
						tempCharacter.SetActive(true);   
						
						if(i == 0){
							newVec = mVecLeftOver;
						}else{
							newVec = mVecRightOver;
						}
						StartCoroutine(CharacterMove(tempCharacter, newVec));
						break;
				}
			}
		}

		// ovj 설정
		private void setCharacterVec(GameObject tempCharacter, int tempPos){
			// Slots other than 0–2 put the character at the origin, the same place as center.
			Vector3 setVec = new Vector3(0f,0f,0f);

			switch(tempPos){
				case 0:
					setVec = mVecLeft;
					break;
				case 1:
					setVec = mVecCenter;
					break;
				case 2:
					setVec = mVecRight;
					break;
			}

			tempCharacter.transform.localPosition = setVec;
		}

		private void defaultManTransform(GameObject tempCharacter){
			// Resets the AniObj child to a fixed offset and unit scale and hides the clothes'
			// black child; used when a character is in front without playing the zoom animation.
			tempCharacter.transform.FindChild("AniObj").transform.localPosition = new Vector3(0f, -3f, 0f);
			tempCharacter.transform.FindChild("AniObj").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			tempCharacter.transform.FindChild("AniObj").FindChild("clothes").FindChild("black").gameObject.SetActive(false);
		}

		//캐릭터 움직임
		IEnumerator CharacterMove(GameObject charObj, Vector3 moveVec){
			// moveRatio is the Lerp fraction; it grows at 3 per second, so a move takes about 1/3 s.
			// The move stops once x reaches or passes the target.
			float moveRatio = 0f;
			int round = mMoveRound;

			GameObject tempObj = charObj;
			Vector3 nowVec = tempObj.transform.localPosition;

			while(true){
				if(round != mMoveRound) yield break;
				moveRatio += Time.deltaTime*3f;

				// Each step lerps from the start position captured before the loop, e.g. from 650
				// to 200 at ratio 0.5 gives 425. Lerp clamps the ratio at 1, so x settles on the
				// target and a later check exits. A move whose target x equals the start x ends on
				// its first step.
				if(moveVec.x > tempObj.transform.localPosition.x){
					if(tempObj.transform.localPosition.x >= moveVec.x){
						moveRatio = 0f;
						yield break;
					}
				}else{
					if(tempObj.transform.localPosition.x <= moveVec.x){
						moveRatio = 0f;
						yield break;
					}
				}

				tempObj.transform.localPosition = Vector3.Lerp(nowVec, moveVec, moveRatio);
				yield return new WaitForEndOfFrame();
			}
		}

		//남자별 의상이 바뀐 것인지 체크
		public void ManLookChange(){
			// Slot i reads the prefs key MAN_ITEM_ON_{i+1} and passes the one-based number i+1,
			// with that item number, to the slot's Man component.
			for(int i = 0; i < gObjMans.Length; i++){
				string manOnPrefsKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}", MonoSingleton<PlayerPrefsManager>.Instance.MAN_ITEM_ON, i+1).ToString();
				int itemOnNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(manOnPrefsKey);
				gObjMans[i].GetComponent<Man>().characterSetting(i+1, itemOnNo, string.Empty);
			}
		}

		// 최대 2명의 캐릭터를 볼수도 있기 때문에 DialogTable에서 이름을 찾아온다
		private List<Hashtable> findCharacterObject(DialogTable story_data){
			// Holds up to two entries, character_1 before character_2, and an empty name adds
			// none. The focus pass and the entrances treat index 0 as the first character.
			List<Hashtable> charList = new List<Hashtable>();

			Hashtable table = null;

			if(!string.Empty.Equals(story_data.character_1)){
				table = new Hashtable();
				table.Add("gameObj", findCharacter(story_data.character_1));
				table.Add("faceName", story_data.face_1);
				table.Add("chrPos", story_data.chrPos_1);
				charList.Add(table);
			}

			if(!string.Empty.Equals(story_data.character_2)){
				table = new Hashtable();
				table.Add("gameObj", findCharacter(story_data.character_2));
				table.Add("faceName", story_data.face_2);
				table.Add("chrPos", story_data.chrPos_2);
				charList.Add(table);
			}

			return charList;
		}

		// 기본 캐릭터들 끄기
		private void defaultCharacterOff(){
			if(gObjMans != null){
				for(int j = 0; j < gObjMans.Length; j++){
					gObjMans[j].SetActive(false);
				}
			}	
		}

		// 캐릭터 오브젝트 찾기
		private GameObject findCharacter(string characterStr){
			// Returns null for names not listed; callers skip null entries in the default
			// placement, the entrances and the focus pass.
			GameObject targetObj = null;
			if("倉持　瑛太".Equals(characterStr)){
				targetObj = gObjMans[0];
			}else if("九条　奏".Equals(characterStr)){
				targetObj = gObjMans[1];
			}else if("日向　旬".Equals(characterStr)){
				targetObj = gObjMans[2];
			}else if("大野　将樹".Equals(characterStr)){
				targetObj = gObjMans[3];
			}else if("宮島　遼".Equals(characterStr)){
				targetObj = gObjMans[4];
			}else if("桜井　光太郎".Equals(characterStr)){
				targetObj = gObjMans[5];
			}

			return targetObj;
		}

		//남자 이름으로 번호 찾기
		public int findManNoByName(string manName){
			// Returns a one-based number, 1 to 6, unlike findCharacter's zero-based slots; names
			// not listed give 0.
			int retInt = 0;

			if("倉持　瑛太".Equals(manName)){
				retInt = 1;
			}else if("九条　奏".Equals(manName)){
				retInt = 2;
			}else if("日向　旬".Equals(manName)){
				retInt = 3;
			}else if("大野　将樹".Equals(manName)){
				retInt = 4;
			}else if("宮島　遼".Equals(manName)){
				retInt = 5;
			}else if("桜井　光太郎".Equals(manName)){
				retInt = 6;
			}

			return retInt;
		}
}
