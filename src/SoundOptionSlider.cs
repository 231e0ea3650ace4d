/*
 * Applies slider values to the Bgm and Effect categories as soon as they change and keeps the
 * latest values in fields. saveVolumeData writes those fields to prefs, and setVolume reads the
 * saved values back.
 */
using UnityEngine;

public class SoundOptionSlider : MonoSingleton<SoundOptionSlider>
{	
	public UISlider mBgmSlider;
	public UISlider mEffectSlider;

	float mBgmVolume = 1f;
	/// <summary>
	/// Both fields default to 1, so saving before any slider moves stores full volume.
	/// </summary>
	float mEffectVolume = 1f;

	void Start()
	{
	}

	public void setVolume()
	{
		float _BgmVol = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsFloat (MonoSingleton<PlayerPrefsManager>.Instance.BGM_VOLUME);
		float _SoundEffectVolumn = MonoSingleton<PlayerPrefsManager>.Instance.getPrefsFloat (MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_VOLUME);

		AudioController.SetCategoryVolume ("Bgm", _BgmVol);
	}

	/// <summary>
	/// Volumes are persisted only when this is called, not on each slider change.
	/// </summary>
	public void saveVolumeData()
	{
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsFloat(MonoSingleton<PlayerPrefsManager>.Instance.BGM_VOLUME, this.mBgmVolume);
		MonoSingleton<PlayerPrefsManager>.Instance.setPrefsFloat(MonoSingleton<PlayerPrefsManager>.Instance.EFFECT_VOLUME, this.mEffectVolume);
	}

    public void bgmVolume(float value)
    {
		mBgmVolume = value;
        AudioController.SetCategoryVolume("Bgm", value);
    }

    public void effectVolume(float value)
    {
		mEffectVolume = value;
		// Routes through a static helper that only sets the Effect category volume.
		bindEffectVolume (value);
    }

    static void bindEffectVolume(float value)
    {
		AudioController.SetCategoryVolume ("Effect", value);
    }
}
