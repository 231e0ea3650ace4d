/*
 * Tests the options popup and sound: the mute switches, effect playback, the name field and the
 * volume sliders. The constructor starts the server and builds the main scene. It runs a frame,
 * then runs the download coroutine without the question for half a second, so the sound bundle's
 * clips can be found by name. The option field holds the popup's Option_Event. Its OnClick gets
 * either the popup's own switch objects or a new object named close.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Options and sound.</summary>
public class OptionsTests : GameTest
{
    readonly MainScene main;
    readonly Option_Event option;

    public OptionsTests()
    {
        StartServer();
        main = MainScene.Build();
        option = main.Popup.Option.GetComponent<Option_Event>();
        EngineHost.Frame();
        main.StartMain.StartCoroutine(MonoSingleton<LoadAssetBundle>.Instance.StartDownLoad(false));
        EngineHost.RunFor(0.5f);
    }

    [Fact]
    public void MuteSwitchesAreSavedAndUnmutedMusicRestarts()
    {
        main.StartMain.playBgm("01_myroom");
        main.Popup.OpenPopUP("Option");
        Assert.Equal("btn_sound_on", option.gObjBgm.GetComponent<UISprite>().spriteName);

        // Each click on a switch flips its saved mute flag and sets its category's volume to 0
        // while muted. The sprite names show the off state.
        option.OnClick(option.gObjBgm);
        option.OnClick(option.gObjEffect);
        Assert.True(Prefs.getPrefsBoolean(Prefs.BGM_MUTE));
        Assert.True(Prefs.getPrefsBoolean(Prefs.EFFECT_MUTE));
        Assert.Equal(0f, AudioController.GetCategory("Bgm").Volume);
        Assert.Equal(0f, AudioController.GetCategory("Effect").Volume);
        Assert.Equal("btn_sound_off", option.gObjBgm.GetComponent<UISprite>().spriteName);
        Assert.Equal("btn_sound_off_1", option.gObjEffect.transform.FindChild("icon").GetComponent<UISprite>().spriteName);

        // While muted, playBgm only records the name in mBgmName and plays nothing, and playEffect
        // plays no sound.
        AudioController.StopMusic();
        main.StartMain.playBgm("02_date");
        Assert.Null(AudioController.PlayingMusic);
        Assert.Equal("02_date", main.StartMain.mBgmName);
        main.StartMain.playEffect("coin");
        Assert.Empty(AudioController.PlayingSounds);

        // Unmuting restores a volume of 1 and starts the recorded 02_date.
        option.OnClick(option.gObjBgm);
        Assert.False(Prefs.getPrefsBoolean(Prefs.BGM_MUTE));
        Assert.Equal(1f, AudioController.GetCategory("Bgm").Volume);
        Assert.Equal("02_date", AudioController.PlayingMusic);
        Assert.Equal("btn_sound_on_2", option.gObjBgm.transform.FindChild("icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void EffectsPlayFromTheSoundBundle()
    {
        StartMain game = main.StartMain;
        // playEffect replaces the effect that is playing, so coin gives way to step.
        // playSingleffect adds dice beside it without changing mEffectName.
        game.playEffect("coin");
        game.playEffect("step");
        Assert.Equal(new[] { "step" }, AudioController.PlayingSounds);

        game.playSingleffect("dice");
        Assert.Equal(new[] { "step", "dice" }, AudioController.PlayingSounds);
        Assert.Equal("step", game.mEffectName);

        game.playBgm("00_main");
        // endPlayEffect stops the effects and also the music started just before.
        game.endPlayEffect();
        Assert.Empty(AudioController.PlayingSounds);
        Assert.Null(AudioController.PlayingMusic);
    }

    [Fact]
    public void CloseSavesOnlyAChangedName()
    {
        Prefs.setPrefsString(Prefs.USER_NAME, "Mika");
        main.Popup.OpenPopUP("Option");
        Assert.Equal("Mika", option.uiInputUserName.value);

        // Close compares the field with the name shown at open. The field still reads Mika, so the
        // name written in the meantime is kept.
        Prefs.setPrefsString(Prefs.USER_NAME, "written elsewhere");
        option.OnClick(new GameObject("close"));
        Assert.Equal("written elsewhere", Prefs.getPrefsString(Prefs.USER_NAME));
        Assert.False(main.Popup.Option.activeSelf);

        main.Popup.OpenPopUP("Option");
        // A changed field is saved both to the prefs and to StartMain.USER_NAME.
        option.uiInputUserName.value = "Hana";
        option.OnClick(new GameObject("close"));
        Assert.Equal("Hana", Prefs.getPrefsString(Prefs.USER_NAME));
        Assert.Equal("Hana", StartMain.USER_NAME);
    }

    [Fact]
    public void SliderVolumesAreSaved()
    {
        main.Popup.OpenPopUP("Option");
        option.OnClick(option.gObjBgm);
        option.OnClick(new GameObject("close"));

        SoundOptionSlider slider = MonoSingleton<SoundOptionSlider>.Instance;
        // The slider sets the Bgm volume even though BGM was muted by the click above.
        slider.bgmVolume(0.25f);
        Assert.Equal(0.25f, AudioController.GetCategory("Bgm").Volume);
        slider.effectVolume(0.75f);
        Assert.Equal(0.75f, AudioController.GetCategory("Effect").Volume);

        slider.saveVolumeData();
        Assert.Equal(0.25f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME));
        Assert.Equal(0.75f, Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME));

        // The saved volumes leave the mute switches as they were.
        main.Popup.OpenPopUP("Option");
        Assert.Equal("btn_sound_off", option.gObjBgm.GetComponent<UISprite>().spriteName);
        Assert.Equal("btn_sound_on", option.gObjEffect.GetComponent<UISprite>().spriteName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
