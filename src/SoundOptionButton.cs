/*
 * Mutes or unmutes the Bgm and Effect audio categories and saves the flag to prefs: true sets the
 * volume to 0, and false sets it to 1.
 */
using UnityEngine;

public class SoundOptionButton : MonoSingleton<SoundOptionButton>
{	
	public void BgmOnOff(bool flag)
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean (MonoSingleton<PlayerPrefsManager>.Instance.BGM_MUTE, flag);

		if (flag) 
		{
			AudioController.SetCategoryVolume("Bgm", 0f);
		} 
		else 
		{
			AudioController.SetCategoryVolume("Bgm", 1f);
			// Unmuting BGM also calls StartMain.playBgm with an empty name and true.
			MonoSingleton<StartMain>.Instance.playBgm(string.Empty, true);
		}
	}

    public void EffectOnOff(bool flag)
    {
        MonoSingleton<PlayerPrefsManager>.Instance.setPrefsBoolean(MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_MUTE, flag);

		if (flag)
        {
			AudioController.SetCategoryVolume("Effect", 0f);
        }
        else
        {
			AudioController.SetCategoryVolume("Effect", 1f);

        }
    }
}
