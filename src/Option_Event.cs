/*
 * Keeps the options popup in step with stored prefs. On enable it loads the user name and sets the
 * sound button sprites from the mute prefs. Clicks toggle BGM or effects through SoundOptionButton
 * and then redraw the buttons, and closing saves a changed name before the popup closes.
 */
using UnityEngine;
public class Option_Event : EventManager
{
	public GameObject gObjBgm;
	public GameObject gObjEffect;
	
	public UIInput uiInputUserName;
	
	/// <summary>
	/// Holds the last saved name. inputUserName compares against it, so an unchanged name is
	/// neither saved nor announced with a toast.
	/// </summary>
	private string mTempName = string.Empty;
	
	void OnEnable()
	{
		checkUserName();
		checkSoundBtn();
	}
	
	public override void OnClick(GameObject gui)
	{
		if ("bgm".Equals (gui.name)) {
			bool mWidgetFlag = false;
			// The flag passed is true when the button currently shows the "on" sprite.
			// checkSoundBtn then redraws both buttons from the mute prefs.
			if(  "btn_sound_on".Equals( gui.GetComponent<UISprite>().spriteName )  )
				mWidgetFlag = true;
			
			MonoSingleton<SoundOptionButton>.Instance.BgmOnOff( mWidgetFlag );
			checkSoundBtn();
		} else if ("effect".Equals (gui.name)) {
			bool mWidgetFlag = false;
			if(  "btn_sound_on".Equals( gui.GetComponent<UISprite>().spriteName )  )
				mWidgetFlag = true;
			
			MonoSingleton<SoundOptionButton>.Instance.EffectOnOff( mWidgetFlag );
			checkSoundBtn();
		} else if ("close".Equals (gui.name)) {
			inputUserName();
			MonoSingleton<Popup>.Instance.ClosePopUP (false);

		}
	}
	
	public void inputUserName()
	{
		// Returns without writing anything when the text matches mTempName.
		if(mTempName.Equals(uiInputUserName.value)) return;
			
		mTempName = uiInputUserName.value;
		// The name is stored both in the static StartMain.USER_NAME and in the USER_NAME pref.
		StartMain.USER_NAME = uiInputUserName.value;
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.USER_NAME , uiInputUserName.value);
		
		BecomeAdPlugin.Instance.showToast("名前を変更しました。");
	}
	
	private void checkUserName()
	{
		string userName = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsString(MonoSingleton<PlayerPrefsManager>.Instance.USER_NAME);
		uiInputUserName.value = userName;
		mTempName = userName;
	}
	
	private void checkSoundBtn()
	{
		// A true mute pref shows the "off" sprite, so the pref and the button image are
		// inverted.
		if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean( MonoSingleton<PlayerPrefsManager>.Instance.BGM_MUTE ) )
		{
			gObjBgm.GetComponent<UISprite>().spriteName = "btn_sound_off";
			// The BGM icon uses the _2 sprites, and the effect icon uses the _1 sprites.
			gObjBgm.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "btn_sound_off_2";
		}
		else
		{
			gObjBgm.GetComponent<UISprite>().spriteName = "btn_sound_on";
			gObjBgm.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "btn_sound_on_2";
		}
		
		if(MonoSingleton<PlayerPrefsManager>.Instance.getPrefsBoolean( MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_MUTE ) )
		{
			gObjEffect.GetComponent<UISprite>().spriteName = "btn_sound_off";
			gObjEffect.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "btn_sound_off_1";
		}
		else
		{
			gObjEffect.GetComponent<UISprite>().spriteName = "btn_sound_on";
			gObjEffect.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "btn_sound_on_1";
		}
	}
}
