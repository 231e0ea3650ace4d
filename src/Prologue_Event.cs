/*
 * Plays the prologue as a run of dialog rows. OnEnable requests the prologue table and applies
 * saved outfits, and Start fetches the row list and plays the first row. PlayStoryData renders one
 * row through StoryManager in a fixed order: sound, special panels, background, mini popup or mini
 * cut, characters, then text. storyNext moves to the next row, but not while a row is still
 * playing. An end-marker row or the skip button ends the prologue: it raises the stored episode
 * number and replaces the scene with the home scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Prologue_Event : Scene {

		public StoryManager mStoryManager;

		public GameObject gObjSkip;
		public GameObject gObjOriginal;
		public GameObject gObjIDCard;
		public UIInput uiInputUserName;

		/// <summary>
		/// Starts at 1, so row 0 of the list is never played; storyNext increments it before each
		/// later row.
		/// </summary>
		private int mIndex = 1;

		private List<DialogTable> mList_story;
		private DialogTable mStory_data;

		/// <summary>
		/// Set for the whole of PlayStoryData, so clicks or callbacks that call storyNext mid-row
		/// are dropped rather than queued.
		/// </summary>
		private bool mCoroutineFlag;

		void OnEnable(){
			MonoSingleton<DataPaser>.Instance.getDataXMLTable ("Prologue", "Prologue");
			mStoryManager.ManLookChange();
		}

		// Use this for initialization
		void Start(){
			// The skip button appears only when the stored play count is above zero.
			int count = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_PLAY_COUNT);			
			if(count > 0){
				gObjSkip.SetActive(true);
			}

			mList_story = MonoSingleton<DataInfo>.Instance.getDialogTableList();
			StartCoroutine(PlayStoryData());
		}

		public override void OnClick(GameObject gui){
			if("next".Equals(gui.name)){
				storyNext();
			}else if("IDCardClose".Equals(gui.name)){
				gObjIDCard.SetActive(false);
				storyNext();
			}else if("skip".Equals(gui.name)){
				storyEnd();
			}
		}

		public void inputUserName(){
			// Kept both in the static field that SetTalkAndName substitutes for the USER_NAME
			// token and in player prefs.
			StartMain.USER_NAME = uiInputUserName.value;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.USER_NAME, uiInputUserName.value);

			// When the alpha tween on the original panel finishes, its onFinished runs
			// TweenAnimationEnd, which hides the panel and advances the story.
			TweenAlpha ta = MonoSingleton<TweenScript>.Instance.setTweenAlpha(gObjOriginal, 0f, 1f, 1f, 0f);
			EventDelegate ed = MonoSingleton<TweenScript>.Instance.setEventDelegate(gObjOriginal, this.gameObject.GetComponent<Prologue_Event>(), "TweenAnimationEnd");
			EventDelegate.Add(ta.onFinished, ed);
		}

		public IEnumerator PlayStoryData(){
			mCoroutineFlag = true;
			mStory_data = mList_story[mIndex];

			// An end value of 10 finishes the prologue without rendering the row, and leaves
			// mCoroutineFlag set, so any later storyNext call returns at once.
			if(mStory_data.end == 10){
				storyEnd();
				yield break;
			}

			mStoryManager.PlaySound(mStory_data);

			if(mStory_data.tag_type == 7){
				gObjOriginal.SetActive(true);
				MonoSingleton<TweenScript>.Instance.setTweenAlpha(gObjOriginal, 0f, 1f, 0f, 1f);
			}

			if(mStory_data.tag_type == 8){
				// findManNo gives 0–4, so the sprite name ends in 1–5; the same zero-based index
				// selects the profile text.
				int menNo = findManNo(mStory_data.name_1);
				string idCardSpriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("idcard_p3_{0}", menNo+1).ToString();

				gObjIDCard.transform.FindChild("box").FindChild("idcard").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes("Character/Man/IDCard", idCardSpriteName);
				gObjIDCard.transform.FindChild("box").FindChild("profile").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.MAN_IDCARD_PROFILE[menNo];

				TweenAlpha bgTa = gObjIDCard.transform.FindChild("bg").GetComponent<TweenAlpha>();
				bgTa.ResetToBeginning();
				bgTa.PlayForward();

				TweenScale boxGroupTs = gObjIDCard.transform.FindChild("box").GetComponent<TweenScale>();
				boxGroupTs.ResetToBeginning();
				boxGroupTs.PlayForward();

				gObjIDCard.SetActive(true);
			}

			if(!string.Empty.Equals(mStory_data.background)){
				yield return StartCoroutine(mStoryManager.Background(mStory_data));
			}

			if(!string.Empty.Equals(mStory_data.symbol_img)){
				if(mStory_data.tag_type == 5){
					yield return StartCoroutine(mStoryManager.OpenMiniPopup(mStory_data.symbol_img));
				}else if(mStory_data.tag_type == 6){
					// Sets six minicut flags in prefs, with keys built as MINICUT_n_8 for n from 1
					// to 6; flags that are already true are left alone.
					for(int i = 0; i < 6; i++){
						string minicutStrKey = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", MonoSingleton<PlayerPrefsManager>.Instance.MINICUT, i+1, 8).ToString();
						if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(minicutStrKey)){
							MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(minicutStrKey, true);
						}
					}

					yield return StartCoroutine(mStoryManager.OpenMiniCut(mStory_data.symbol_img));
				}
			}

			yield return StartCoroutine(mStoryManager.SetCharacter(mStory_data));
			mStoryManager.SetTalkAndName(mStory_data);

			mCoroutineFlag = false;
		}

		public void storyNext(){
			if(mCoroutineFlag) return;

			mIndex++;
			StartCoroutine(PlayStoryData());
		}

		public void storyEnd(){
			int epNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO);
			epNo++;
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.EPISODE_NO, epNo);

			MonoSingleton<StartMain>.Instance.SendIgworkStats(StartMain.IGWORK_STATS_TYPE.FIRST_TIME_EXPERIENCE, "프롤로그 종료");

			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_REPLACE, "scene_home", null, 0.5f);
		}

		public void TweenAnimationEnd(GameObject obj){
			if("OriginalPanel".Equals(obj.name)){
				gObjOriginal.SetActive(false);
				storyNext();
			}
		}

		/// <summary>
		/// Names not listed return 0, the same index as the first name, so an unknown speaker gets
		/// the first ID card.
		/// </summary>
		private int findManNo(string manName){
			int retInt = 0;

			if("倉持　瑛太".Equals(manName)){
				retInt = 0;
			}else if("九条　奏".Equals(manName)){
				retInt = 1;
			}else if("日向　旬".Equals(manName)){
				retInt = 2;
			}else if("大野　将樹".Equals(manName)){
				retInt = 3;
			}else if("宮島　遼".Equals(manName)){
				retInt = 4;
			}
			return retInt;
		}
}
