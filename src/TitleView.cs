/*
 * Title bar UI: shows the saved gold amount, routes button clicks by GameObject name to ads,
 * popups and the back action, and lays out its buttons for each scene. A one-time channel reward
 * runs in two steps: confirming its popup opens an external link and sets a flag, and the next
 * resume from pause pays 300 gold and hides that button from then on.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BecomeAd;


public class TitleView : EventManager
{
    public UILabel goldTxt;
    public GameObject gObjBack;
    public GameObject gObjFree;
    public GameObject gObjGold;
    public GameObject gObjEvent;
    public GameObject gObjOption;

    public Popup_PremiumInApp_Gold m_PremiumGold;
    public GameObject m_PopupRoot;
    public GameObject[] m_HideObject;


    /// <summary>
    /// Set only after the player confirms the channel popup, and used up on the next resume, so
    /// each confirmation pays at most once.
    /// </summary>
    private bool kakaoYellowFlag = false;
    void Start()
    {

    }

    void OnApplicationPause(bool pause)
    {

        if (pause)
        {

        }
        else
        {
            if (kakaoYellowFlag)
            {
                // Cleared before the coroutine starts, so a second resume cannot start another
                // payout.
                kakaoYellowFlag = false;
                StartCoroutine(DelayGivePopup());
            }
        }

    }

    void SetHideObject()
    {
        // When the ad plugin is not in use, each listed object is deactivated; when it is in use,
        // their states are left alone.
        for (int i = 0; i < m_HideObject.Length; i++)
        {
            if (!BecomeAdPlugin.Instance.isUseBecomeAd())
            {
                m_HideObject[i].SetActive(BecomeAdPlugin.Instance.isUseBecomeAd());
            }
        }
    }

    void OnEnable()
    {
        // Runs on every enable, including the one caused by the title bar fade-in after a scene
        // change, so the button and gold label are refreshed each time.
        checkKaKaoBtn();
        viewGoldUI();
    }

    public override void OnClick(GameObject gui)
    {

        // Matches on the clicked object's name, so renaming a button in the scene disconnects it
        // from its action.
        if ("back".Equals(gui.name))
        {
            StartMain.Instance.onClickBackBtn();
        }
        else if ("free1".Equals(gui.name))
        {
            BecomeVideoAds.Instance.showGmoAd();
        }
        else if ("free2".Equals(gui.name))
        {
            BecomeVideoAds.Instance.showUnityAd();
        }
        else if ("free3".Equals(gui.name))
        {
            FenrivikOfferwall.Instance.showOfferwall_AdPopcorn();
        }
        else if ("Gold".Equals(gui.name))
        {
            // Handles the premium gold pack popup first, then opens the shop popup in every case.
            CheckPremiumGoldPopupShow();
            MonoSingleton<Popup>.Instance.OpenPopUP("BuyGold", null, null, null, false);
        }
        else if ("event".Equals(gui.name))
        {
            MonoSingleton<Popup>.Instance.OpenPopUP("GoldEvent", null, null, null, false);
        }
        else if ("cupon".Equals(gui.name))
        {
            MonoSingleton<Popup>.Instance.OpenPopUP("Coupon", null, null, null, false);
        }
        else if ("kakao".Equals(gui.name))
        {
            MonoSingleton<Popup>.Instance.OpenPopUP("KakaoYellow", null, new Popup.CALLBACK(kakaoYellowCallBack), null, false);
        }
        else if ("option".Equals(gui.name))
        {
            MonoSingleton<Popup>.Instance.OpenPopUP("Option", null, null, null, false);
        }
    }

    void CheckPremiumGoldPopupShow()
    {
        // Builds the instance without showing it and lets OpenPopUp(false) decide; a false result
        // closes that instance.
        Popup_PremiumInApp_Gold popPremiumGold = OpenPremiumGoldPackPop(false);
        if (popPremiumGold.OpenPopUp(false) == false)
        {
            popPremiumGold.OnClose();
        }
    }

    /// <summary>
    /// 골드 팝업 열기 
    /// </summary>
    public Popup_PremiumInApp_Gold OpenPremiumGoldPackPop(bool _ShowDirect)
    {
        // Each call instantiates a new copy of the prefab under the popup root; the scale is reset
        // because assigning transform.parent keeps the world scale.
        Popup_PremiumInApp_Gold popupMain = GameObject.Instantiate(m_PremiumGold.gameObject).GetComponent<Popup_PremiumInApp_Gold>();

        popupMain.transform.parent = m_PopupRoot.transform;
        popupMain.transform.localScale = Vector3.one;
        if (_ShowDirect)
            popupMain.OpenPopUp(_ShowDirect);

        return popupMain;
    }
    public void viewGoldUI()
    {
        // Reads the gold pref directly, so call it after any change to keep the label current.
        int goldValue = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsInt(MonoSingleton<PlayerPrefsManager>.Instance.PREFS_GOLD);
        goldTxt.text = goldValue.ToString();
    }

    private void kakaoYellowCallBack(bool bOK, object caller)
    {
        if (bOK)
        {
            kakaoYellowFlag = true;
            Application.OpenURL("https://channel.example/@gamestudio");
        }
    }

    private void checkKaKaoBtn()
    {
        // Once the reward key is saved, the child with the same name OnClick matches is hidden
        // under the event group on every check.
        if (MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.KAKAO_YELLOW_KEY))
        {
            gObjEvent.transform.FindChild("kakao").gameObject.SetActive(false);
        }
    }

    IEnumerator DelayGivePopup()
    {
        yield return new WaitForSeconds(0.2f);
        // Adds 300 gold and saves the key before hiding the button, so later enables keep it
        // hidden.
        MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(300);
        viewGoldUI();
        MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.KAKAO_YELLOW_KEY, true);
        checkKaKaoBtn();
        BecomeAdPlugin.Instance.showToast("ゴールド 300を受け取りました.");
    }



    public void setViewObject(bool backFlag, bool freeFlag, bool goldflag,bool eventFlag,bool optionFlag)
    {
        // freeFlag overrides optionFlag: with free buttons shown, option is hidden and gold moves
        // to x 230; otherwise option follows optionFlag and gold sits at x 160.
        gObjBack.SetActive(backFlag);
        if (freeFlag)
        {
            gObjOption.SetActive(false);
            gObjGold.transform.localPosition = new Vector3(230, 0, 0);
        }
        else
        {
            gObjOption.SetActive(optionFlag);
            gObjGold.transform.localPosition = new Vector3(160, 0, 0);
        }

        gObjFree.SetActive(freeFlag);
        gObjGold.SetActive(goldflag);
        gObjEvent.SetActive(eventFlag);
    }

}
