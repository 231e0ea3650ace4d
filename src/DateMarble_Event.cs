/*
 * Runs a board game of date tiles. Start restores the saved marker position, reads saved flags for
 * cleared dates, owned items and endings, and then either resumes a pending tile or offers the
 * start popup. A die roll, a tile click or a one-step prev/next move runs MoveStep, which saves
 * the new position first and then hops the marker tile by tile. Arrival either opens the date
 * popup, which pushes the episode scene, or for a locked man-6 tile calls dateMarbleEnd.
 * SceneManager.mIsLoading blocks clicks from the start of a move until a popup or end action
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DateMarble_Event : Scene
{
	public GameObject spawnPoint;
	public GameObject gObjDice, gObjMarker, gObjGoDiceBtn,  gObjDataStartPopup;
	public GameObject[] items;

	public delegate void CALLBACK(bool bOK, object caller);
	
	/// <summary>
	/// Consumed once by Update; public and static, so code outside this class can set it to confirm
	/// a prev/next move.
	/// </summary>
	public static bool mNextPrevFlag = false;
	
	public static bool mIsDateMarble = false;
	
	
	/// <summary>
	/// Set by datePopupOpen and invoked by datePopupClose when the "yes" or "close" buttons are
	/// clicked.
	/// </summary>
	private CALLBACK mDatePopupCallBack = null;
	private object mDatePopupCaller = null;
	
	private int mDiceValue = 0;
	/// <summary>
	/// -1 means the marker is not on any tile yet; otherwise an index into items, kept in step with
	/// the saved marker position.
	/// </summary>
	private int mStepIdx = -1;
	/// <summary>
	/// 1 means the pending one-tile move goes back, 2 means it goes forward.
	/// </summary>
	private int mNextPrevNo = 0;
	
	private Quaternion mQuaterRight = new Quaternion(0, 0, 0, 0);
	private Quaternion mQuaterLeft = new Quaternion(0, 180, 0, 0);
	
	private bool mOpenHiddenChrFlag = false;
	private bool mManLookFlag = false;
	/// <summary>
	/// Counts owned MAN_ITEM flags for men 1–5, items 1–2, so it ranges 0–10; below 10 the start
	/// popup is shown.
	/// </summary>
	private int mMenLookCount = 0;

	void Start()
	{
		MonoSingleton<StartMain>.Instance.playBgm("02_date", false);
		mStepIdx = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_MARKER_POSITION);
		// checkClearDate must run first because it sets mOpenHiddenChrFlag and mMenLookCount,
		// which checkMarkerPosion reads.
		checkClearDate();
		checkMarkerPosion();
	}

	void OnEnable()
	{
		// Sets the flag on StartMain, not this class's own static mIsDateMarble.
		StartMain.mIsDateMarble = true;
		// Unsubscribed in OnDisable so the handler does not outlive the active scene.
		SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo += OnSmaAdVideoCanPlayVideo;
	}
	
	void OnDisable()
	{
		StartMain.mIsDateMarble = false;
		SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo -= OnSmaAdVideoCanPlayVideo;
	}
	
	void OnSmaAdVideoCanPlayVideo(bool canPlay, string userPay, string pay)
	{
		// When a video cannot play and multiple ads are enabled, it falls back to the other ad
		// path.
		if (!canPlay && BecomeVideoAds.Instance.isMultiAd)
		{
			BecomeVideoAds.Instance.showUnityAd(true);
		}
	}

	void Update()
	{
		if (mNextPrevFlag) {
			mNextPrevFlag = false;
			bool tempDirection = true;
			// Any value other than 1 keeps the default forward direction.
			switch (mNextPrevNo) {
			case 1:
				tempDirection = false;
				break;
			case 2:
				tempDirection = true;
				break;
			}
			MonoSingleton<SceneManager>.Instance.mIsLoading = true;
			StartCoroutine(MoveStep(1,tempDirection));	
		}
	}

	public override void OnClick(GameObject gui)
	{
		// Ignores every click while a roll, move or scene change is in progress.
		if (MonoSingleton<SceneManager>.Instance.mIsLoading)
			return; 

		if ("dice".Equals(gui.name))
		{
			 // Once any owned item is shown on the board, rolling first asks for confirmation.
			 if (mManLookFlag) {
				MonoSingleton<Popup>.Instance.OpenPopUP("DateMarbleDice", null, DateMarbleDiceCallBack, null);
			} else {
			startPlayDice();
			}
		}
		else if ("again".Equals(gui.name))
		{
			// "again" and prev/next are allowed only after a roll in this round, which
			// startPlayDice records.
			if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE))
			{
				string noticePopupMent=Localization.Get("DATE_DICE_DESC");

				MonoSingleton<Popup>.Instance.OpenPopUP("Notice", noticePopupMent, null, null);
			}
			else
			{
				againPlayDice();
			}

		}
		else if ("prev".Equals(gui.name) || "next".Equals(gui.name))
		{
			if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE))
			{
				string popUpMent=Localization.Get("DATE_DICE_DESC");
				MonoSingleton<Popup>.Instance.OpenPopUP("Notice", popUpMent, null, null);
			}
			else
			{
				string popUpMent= string.Empty;

				if("prev".Equals(gui.name))
				{
					mNextPrevNo = 1;
					popUpMent = "後ろに１マス！\n戻りますか？";
				}
				else if("next".Equals(gui.name))
				{
					mNextPrevNo = 2;
					popUpMent = "前に１マス！\n前進しますか？";
				}
				 
				// mNextPrevNo is passed as the popup's caller argument; the move itself starts in
				// Update once mNextPrevFlag is set.
				MonoSingleton<Popup>.Instance.OpenPopUP("DateMarbleNextPrev", popUpMent, null, mNextPrevNo);
			}
		}
		else if ("yes".Equals(gui.name))
		{
			datePopupClose(true);
		}
		else if ("close".Equals(gui.name))
		{
			datePopupClose(false);
		}
		else if ("end".Equals(gui.name))
		{
			dateMarbleEnd(0);
		}
		else if (gui.name.IndexOf("item_") >= 0)
		{
			checkClickStep(gui.name);
		}
	}

	void DateMarbleDiceCallBack(bool bOK, object caller)
	{
		if (bOK) {
			startPlayDice();
		}
	}

	void startPlayDice()
	{
		// Marks the round as rolled before the roll, so a pending tile is reopened if the scene is
		// reloaded.
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE, true);
		
		gObjGoDiceBtn.transform.FindChild("lock").gameObject.SetActive(true);
		playDice(true);
	}
	
	/// <summary>
	/// Turns a click on a tile into a move along the shorter way around the board. Example with 18
	/// items: marker at 3 and target at 15 gives 12 forward steps, which is more than 8, so it
	/// moves 18-12 = 6 back.
	/// </summary>
	void checkClickStep(string itemName)
	{
		int 	tempMoveStep = 0;
		bool	tempMoveDirection = true;
		
		int 	tempCurrentIndex = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_MARKER_POSITION);
		int 	tempCheckIndex = 0;
		
		if(tempCurrentIndex >= 0){
			// Clicking the tile the marker already stands on re-runs the arrival check without
			// moving.
			if(itemName.Equals(items[tempCurrentIndex].name)){
				StartCoroutine("CheckArrival", items[tempCurrentIndex]);
				return;
			}else{
				tempCheckIndex = tempCurrentIndex;
			}
		}
		
		// Walks forward, wrapping after index 17, until the name matches; an off-board marker
		// starts counting from index 0.
		while( true ){
			if(itemName.Equals(items[tempCheckIndex].name)){
				break;
			}
			tempMoveStep++;
			tempCheckIndex++;
			if(tempCheckIndex > 17)tempCheckIndex = 0;
		}
		
		int tempMoveCount = 0;
		
		if(tempMoveStep > 8){
			tempMoveCount = items.Length - tempMoveStep;
			tempMoveDirection = false;
		}else{
			tempMoveCount = tempMoveStep;
			tempMoveDirection = true;
			
			// An off-board marker needs one extra step to land on index 0 first. Example: target
			// index 4 from -1 takes 5 steps.
			if(tempCurrentIndex < 0)tempMoveCount++;
		}
		
		MonoSingleton<SceneManager>.Instance.mIsLoading = true; 
		StartCoroutine(MoveStep(tempMoveCount,tempMoveDirection));		
	}
	
	void againPlayDice()
	{
		// Charges the GOLD_1000 amount; if UseGold fails, nothing is rolled.
		int useGold = int.Parse(MonoSingleton<Strings>.Instance.GOLD_1000);
		if(!MonoSingleton<StartMain>.Instance.UseGold(useGold))return;
		
			playDice(true);
	}

	
	/// <summary>
	/// Works out the final index with the same wrap rules as the animation and saves it before any
	/// motion, so the stored position is already the destination during the hops.
	/// </summary>
	IEnumerator  MoveStep(int moveCount, bool direction)
	{
		// An off-board marker is first placed on tile 0.
		if (mStepIdx < 0) {
			gObjMarker.transform.localPosition = items[0].transform.localPosition;
		}
		
		int tempPositionNo = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_MARKER_POSITION);

		if(direction){
			for(int i=0;i<moveCount;i++){
				tempPositionNo++;
				if(tempPositionNo>=items.Length)tempPositionNo = 0; 
			}
		}else{
			for(int i=0;i<moveCount;i++){
				tempPositionNo--;
				if(tempPositionNo < 0)tempPositionNo=17; 
			}
		}

		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_MARKER_POSITION, tempPositionNo);

		while(moveCount>0){
			moveCount--;
			
		
			if(direction){
				mStepIdx++;
				if(mStepIdx>=items.Length)mStepIdx = 0;
			}else{
				mStepIdx--;
				if(mStepIdx<0)mStepIdx=17;
			}
			
			
			// Each hop waits for the marker animation. The next MoveMarker stops the 0.5 s
			// CheckArrival started by the previous hop, because the 0.2 s pause is shorter, so
			// only the last tile triggers arrival.
			yield return StartCoroutine(MoveMarker(items[mStepIdx]));

			MonoSingleton<StartMain>.Instance.playEffect("step", false);
			
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Animates one hop along an arc. The path is a Slerp around a point one unit below the
	/// midpoint of start and end. moveRatio grows by 2 per second, so a hop takes about half a
	/// second.
	/// </summary>
	IEnumerator  MoveMarker(GameObject moveToObj)
	{
		float moveRatio = 0.0f;
		Vector3 startVec = gObjMarker.transform.localPosition;
		Vector3 moveToVec = moveToObj.transform.localPosition;
		
		Quaternion tempQuater = new Quaternion(0, 0, 0, 0);
		
		// Horizontal movement decides facing first; only a purely vertical hop uses y, with up
		// using the left rotation and down the right one.
		if (moveToVec.x > startVec.x) {
			tempQuater = mQuaterRight;
		} else if (moveToVec.x < startVec.x) {
			tempQuater = mQuaterLeft;
		} else if (moveToVec.y > startVec.y) {
			tempQuater = mQuaterLeft;
		} else if (moveToVec.y < startVec.y) {
			tempQuater = mQuaterRight;
		}
		
		gObjMarker.transform.localRotation = tempQuater;
		
		StopCoroutine("CheckArrival");
		
		while (true) {
			moveRatio += 2.0f * Time.deltaTime;
			float distance = Vector3.Distance(gObjMarker.transform.position, moveToObj.transform.position);
			
			Vector3 center = (startVec + moveToVec) * 0.5F;
			center -= new Vector3(0, 1, 0);
			
			// Arrival starts CheckArrival on the destination tile and ends the loop.
			if (distance < 0.001f) { 
				StartCoroutine("CheckArrival", moveToObj);
				break; 
			}
			
			Vector3 riseRelCenter = startVec - center;
			Vector3 setRelCenter = moveToVec - center;
			
			gObjMarker.transform.localPosition = Vector3.Slerp(riseRelCenter, setRelCenter, moveRatio);
			gObjMarker.transform.localPosition += center;
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Tile names carry two numbers after underscores: field 1 is the man number and field 2 is the
	/// date number.
	/// </summary>
	IEnumerator CheckArrival(GameObject moveToObj)
	{
		yield return new WaitForSeconds(0.5f);
		
		int tempManNo = int.Parse(moveToObj.name.Split('_')[1]);
		int tempDateNo = int.Parse(moveToObj.name.Split('_')[2]);
		
		// Man-6 tiles stay locked until all five endings are seen; their date number then selects
		// the dateMarbleEnd action.
		if(tempManNo == 6 && !mOpenHiddenChrFlag){
			dateMarbleEnd(tempDateNo);
			yield break;
		}

		Hashtable table = new Hashtable();
		table.Add("manNo", tempManNo);
		table.Add("dateNo", tempDateNo);

		datePopupOpen(tempManNo, tempDateNo, datePopupOpenCallBack, table);
	}
	
	void datePopupClose(bool bOK)
	{
		if (mDatePopupCallBack != null) {
			mDatePopupCallBack(bOK, mDatePopupCaller);
		}
	}

	void datePopupOpen(int manNo, int dateNo, CALLBACK callback, object caller)
	{
		Hashtable table = new Hashtable();
		table.Add("manNo", manNo);
		table.Add("dateNo", dateNo);
		
		TweenAlpha bgTween = gObjDataStartPopup.transform.FindChild("bg").GetComponent<TweenAlpha>();
		bgTween.ResetToBeginning();
		bgTween.PlayForward();
		
		TweenScale boxTween = gObjDataStartPopup.transform.FindChild("boxGroup").GetComponent<TweenScale>();
		boxTween.ResetToBeginning();
		boxTween.PlayForward();
		
		gObjDataStartPopup.transform.FindChild("boxGroup").FindChild("profile").GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder()
																														.AppendFormat("profile_{0}", manNo).ToString();
		
		// DATE_POPUP_MENT is indexed from zero while man and date numbers start at 1; entries 0–2
		// fill the title and two comment labels.
		gObjDataStartPopup.transform.FindChild("boxGroup").FindChild("title").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.DATE_POPUP_MENT[manNo-1][dateNo-1][0];
		gObjDataStartPopup.transform.FindChild("boxGroup").FindChild("comment1").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.DATE_POPUP_MENT[manNo-1][dateNo-1][1];
		gObjDataStartPopup.transform.FindChild("boxGroup").FindChild("comment2").GetComponent<UILabel>().text = MonoSingleton<Strings>.Instance.DATE_POPUP_MENT[manNo-1][dateNo-1][2];

		gObjDataStartPopup.SetActive(true);
		
		mDatePopupCallBack = callback;
		mDatePopupCaller = caller;

		// Reopens input, which was blocked since the move began, so the popup buttons respond.
		MonoSingleton<SceneManager>.Instance.mIsLoading = false;
	}
	
	/// <summary>
	/// On confirm, it records stats, stores the selection in Episode_Event's static fields and
	/// pushes the episode scene; on cancel, it only hides the popup.
	/// </summary>
	void datePopupOpenCallBack(bool bOK, object caller)
	{
		if (bOK) {
			Hashtable table = caller as Hashtable; 
			int manNo = (int)table["manNo"];
			int dateNo = (int)table["dateNo"];

			int firstDateNo = 0;

			// Each man has one date number that sends a retention stat; men without a case keep 0,
			// which matches no date.
			switch(manNo){
				case 1 : 
					firstDateNo = 1;
					break;
				case 6 : 
					firstDateNo = 1;
					break;
				case 2 : 
					firstDateNo = 3;
					break;
				case 5 : 
					firstDateNo = 3;
					break;
				case 3 : 
					firstDateNo = 2;
					break;
				case 4 : 
					firstDateNo = 2;
					break;
			}

			if(dateNo == firstDateNo){

				string dateName = MonoSingleton<Strings>.Instance.sbBuilder()
					.AppendFormat("{0} 스페셜 데이트 {1}", MonoSingleton<Strings>.Instance.MAN_NAME[manNo-1], firstDateNo).ToString();
				
				MonoSingleton<StartMain>.Instance.SendIgworkStats(StartMain.IGWORK_STATS_TYPE.RETENTION, dateName);
			}

			// The dice flag stays set, so returning to this scene reopens the date popup for the
			// same tile.
			MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE, true);
			
			Episode_Event.mNowSceneData = Episode_Event.SCENE_DATA.DATE;
			Episode_Event.mDataManNo = manNo;
			Episode_Event.mSelectDateNo = dateNo;
			Episode_Event.mJoinSceneName = "scene_date_marble";

			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_PUSH, "scene_episode", null, 0.5f);
			
		} else {
			gObjDataStartPopup.SetActive(false);
		}
	}
	
	/// <summary>
	/// Type 0 ends the round. Types 1 and 2 roll again forward or backward from the current tile.
	/// Type 3 grants bonus gold once per round and afterwards shows a notice that ends the round.
	/// </summary>
	void dateMarbleEnd(int type)
	{
		MonoSingleton<SceneManager>.Instance.mIsLoading = false;
		switch(type)
		{
			case 0 : 
				string restMent = Localization.Get("DATE_END");
				
				MonoSingleton<Popup>.Instance.OpenPopUP("Notice",restMent, restCallBack, null, true);
				break;
			case 1 : 
				// 현재 마커 위치로 시작
				playDice(true);
				break;
			case 2 : 
				// 현재 마커 위치로 시작
				playDice(false);
				break;
			case 3 : 
				// 보너스 골드
				if(!MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_GOLD))
				{
					const int GIVE_GOLD = 100;
					MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(GIVE_GOLD);
					
					MonoSingleton<StartMain>.Instance.titleView.viewGoldUI();
					MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_GOLD, true);
					MonoSingleton<Popup>.Instance.OpenPopUP("DateMarbleGold");
				}
				else
				{
					string noticePopupMent=Localization.Get("DATE_BONUS-GOLD");

					MonoSingleton<Popup>.Instance.OpenPopUP("Notice", noticePopupMent, restCallBack, null, true);
				}
				break;
		}
	}
	
	/// <summary>
	/// Closes the round: advances the episode number, clears both per-round flags and returns to
	/// the home scene.
	/// </summary>
	void restCallBack(bool bOK, object caller)
	{
		if (bOK)
		{
			PlayerPrefsManager prefsManagerInst = MonoSingleton<PlayerPrefsManager>.Instance;
			
			int nextEpisode = prefsManagerInst.getPrefsInt(prefsManagerInst.EPISODE_NO);
			nextEpisode++;
			prefsManagerInst.setPrefsInt(prefsManagerInst.EPISODE_NO, nextEpisode);
			
			prefsManagerInst.setPrefsBoolean(prefsManagerInst.DATE_MARBLE_DICE, false);
			prefsManagerInst.setPrefsBoolean(prefsManagerInst.DATE_MARBLE_GOLD, false);
			
			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_POPFORNAME, "scene_home", null, 0.5f);
		}
	}
	
	void checkMarkerPosion()
	{
		if (mStepIdx < 0) {
			gObjMarker.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
			
			if (mMenLookCount < 10) {
				MonoSingleton<Popup>.Instance.OpenPopUP("DateMarbleStart", null, DateMarbleStartPopupCallBack, null);
			}			
		} else {
			gObjMarker.transform.localPosition = items[mStepIdx].transform.localPosition;
			
			// Facing by board segment: indices 0–4 and 14 and up face right, indices 5–13 face
			// left.
			if (mStepIdx > 13) {
				gObjMarker.transform.localRotation = mQuaterRight;
			} else if (mStepIdx > 4) {
				gObjMarker.transform.localRotation = mQuaterLeft;
			} else if (mStepIdx >= 0) {
				gObjMarker.transform.localRotation = mQuaterRight;
			}
			
			// A roll was made but its date was not finished, so the arrival handling for the
			// current tile runs again.
			if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.DATE_MARBLE_DICE)){
				
				gObjGoDiceBtn.transform.FindChild("lock").gameObject.SetActive(true);
				int tempManNo = int.Parse(items[mStepIdx].name.Split('_')[1]);
				int tempDateNo = int.Parse(items[mStepIdx].name.Split('_')[2]);
				
				if(tempManNo == 6 && !mOpenHiddenChrFlag){
					dateMarbleEnd(tempDateNo);
					return;
				}
				
				
				Hashtable table = new Hashtable();
				table.Add("manNo", tempManNo);
				table.Add("dateNo", tempDateNo);
				
				datePopupOpen(tempManNo, tempDateNo, datePopupOpenCallBack, table);
			} else if (mMenLookCount < 10) {
				MonoSingleton<Popup>.Instance.OpenPopUP("DateMarbleStart", null, DateMarbleStartPopupCallBack, null);
			}
		}
	}
	
	void DateMarbleStartPopupCallBack(bool bOK, object caller)
	{
		if (bOK) {
			Home_Event.mOpenManLookTab = true;
			MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_POPFORNAME, "scene_home", null, 0.5f);
		}
	}
	
	void checkClearDate()
	{
		int manCount = 0;
		
		PlayerPrefsManager prefsManagerInst = MonoSingleton<PlayerPrefsManager>.Instance;
		Strings strings = MonoSingleton<Strings>.Instance;
		
		// Counts seen endings for five men; all five together unlock the hidden character's tiles.
		for (int idx = 0; idx < 5; idx++) {
			if(prefsManagerInst.getPrefsBoolean(prefsManagerInst.ENDING_MAN+"_"+idx))manCount++;
			
			for (int j =0; j < 2; j++) {
				string key = strings.sbBuilder().AppendFormat("{0}_{1}_{2}", prefsManagerInst.MAN_ITEM, (idx+1), (j+1)).ToString();
				
				if(prefsManagerInst.getPrefsBoolean(key)) {
					mMenLookCount++;
				}
			}
		}
		
		for (int idx = 0; idx < items.Length; idx++) {
			
			
			int tempManNo = int.Parse(items[idx].name.Split('_')[1]);
			int tempDateNo = int.Parse(items[idx].name.Split('_')[2]);
			
			string clearKey = strings.sbBuilder().AppendFormat("{0}_{1}_{2}", prefsManagerInst.DATE_CLEAR, tempManNo, tempDateNo).ToString();
			
			if(prefsManagerInst.getPrefsBoolean(clearKey)){
				items[idx].transform.FindChild("heart").gameObject.SetActive(true);
			}
			
			// Unlocking hides each tile's "lock" child and shows its "special" child where one
			// exists.
			if(manCount >= 5){
				mOpenHiddenChrFlag = true;
				
				if(items[idx].transform.FindChild("lock") != null){
					items[idx].transform.FindChild("lock").gameObject.SetActive(false);
					
					if(items[idx].transform.FindChild("special") != null)
						items[idx].transform.FindChild("special").gameObject.SetActive(true);
				}
			}
			
			int itemNO = 1;
			// Tiles with a "special" child check item 2 of their man; other tiles check item 1.
			if(items[idx].transform.FindChild("special") != null)
				itemNO = 2;
			
			string keyManItem = strings.sbBuilder().AppendFormat("{0}_{1}_{2}", prefsManagerInst.MAN_ITEM, tempManNo, itemNO).ToString();
			
			// Owned items make the tile clickable and show its icon.
			if(prefsManagerInst.getPrefsBoolean(keyManItem)){
				mManLookFlag = true;
				items[idx].GetComponent<BoxCollider2D>().enabled = true;
				items[idx].transform.FindChild("icon").gameObject.SetActive(true);
			}
		}
	}
	
	void playDice(bool direction)
	{
		MonoSingleton<SceneManager>.Instance.mIsLoading = true;
		MonoSingleton<StartMain>.Instance.playEffect("dice", false);
		Dice.Clear();
		Dice.Roll(gObjDice, "d6", string.Empty, spawnPoint.transform.localPosition, Force());
		
		// Restarts the value poll so only the newest roll moves the marker.
		StopCoroutine("GetDiceValue");
		StartCoroutine("GetDiceValue", direction);
	}
	
	/// <summary>
	/// Reads the die after a fixed 2 s; a value of 0 starts another roll instead of a move.
	/// </summary>
	IEnumerator GetDiceValue(object direction)
	{
				bool tempDirection = (bool) direction;
		yield return new WaitForSeconds(2f);
		mDiceValue = Dice.Value("d6");
				if(mDiceValue == 0){
						playDice(tempDirection);
						yield break;
				}
				StartCoroutine(MoveStep(mDiceValue,tempDirection));
	}
	
	Vector3 Force()
	{
		Vector3 target = Vector3.zero + new Vector3(2f + 7 * Random.value, 0.5f + 4 * Random.value, -2f - 3 * Random.value);
		// A Lerp with t = 1 returns the target itself, so the force is the random target's
		// direction scaled to a length between 35 and 55, pointing the opposite way.
		return Vector3.Lerp(spawnPoint.transform.localPosition, target, 1f).normalized * (-35f - Random.value * 20f);
	}
	
}
