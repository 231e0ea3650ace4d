/*
 * Round-trips typed values through Prefs and checks that both keys and values are stored encrypted
 * by the AES256Cipher singleton. It also checks how gold accumulates and what dataReset clears or
 * keeps. Each test builds the main scene first, so the singletons Prefs relies on exist.
 */
using UnityEngine;
using Xunit;

/// <summary>The saved-data store with its AES encryption.</summary>
public class SavedDataTests : GameTest
{
    [Fact]
    public void TypedValuesRoundTripEncryptedUnderEncryptedKeys()
    {
        MainScene.Build();
        Prefs.setPrefsInt(Prefs.EPISODE_NO, 4);
        Prefs.setPrefsFloat(Prefs.BGM_VOLUME, 0.5f);
        Prefs.setPrefsString(Prefs.USER_NAME, "Mika");
        Prefs.setPrefsBoolean(Prefs.FIRST_PLAY, true);
        // Reloading PlayerPrefs makes the reads below come from storage rather than from anything
        // held since the writes.
        PlayerPrefs.Reload();

        Assert.Equal(4, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.Equal(0.5f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME));
        Assert.Equal("Mika", Prefs.getPrefsString(Prefs.USER_NAME));
        Assert.True(Prefs.getPrefsBoolean(Prefs.FIRST_PLAY));
        // Keys never written read as their defaults: an empty string and 0.
        Assert.Equal(string.Empty, Prefs.getPrefsString(Prefs.ATTEND_KEY));
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.CHARM_SCORE + "_1"));

        AES256Cipher cipher = MonoSingleton<AES256Cipher>.Instance;
        // The plain key holds nothing; the value sits under the encrypted key, unreadable as
        // written, and decrypts back to the original text.
        Assert.Equal(string.Empty, PlayerPrefs.GetString(Prefs.USER_NAME));
        string stored = PlayerPrefs.GetString(cipher.AES_encrypt(Prefs.USER_NAME));
        Assert.NotEqual("Mika", stored);
        Assert.Equal("Mika", cipher.AES_decrypt(stored));
    }

    [Fact]
    public void NumberedKeyOfTheStringGroupHoldsText()
    {
        MainScene.Build();
        string key = Prefs.EPISOCE_CHOICE + "_2";
        Prefs.setPrefsString(key, "1,3");
        Assert.Equal("1,3", Prefs.getPrefsString(key));
    }

    [Fact]
    public void GoldIsAddedAndDataResetClearsProgressKeys()
    {
        MainScene.Build();
        Prefs.setPrefsGold(300);
        // setPrefsGold adds its argument rather than replacing the total: 300 then -100 leaves
        // 200.
        Prefs.setPrefsGold(-100);
        Assert.Equal(200, Prefs.getPrefsGold());

        Prefs.setPrefsInt(Prefs.EPISODE_NO, 7);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE + "_6", 40);
        Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + "_6_3", true);
        Prefs.setPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION, 5);
        Prefs.setPrefsBoolean(Prefs.FESTIVAL_START, true);

        Prefs.dataReset();

        Assert.Equal(0, Prefs.getPrefsInt(Prefs.EPISODE_NO));
        Assert.Equal(0, Prefs.getPrefsInt(Prefs.CHARM_SCORE + "_6"));
        Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + "_6_3"));
        // After the reset, the marble marker and the ending start read -1 rather than 0, while
        // gold survives at 200.
        Assert.Equal(-1, Prefs.getPrefsInt(Prefs.DATE_MARBLE_MARKER_POSITION));
        Assert.Equal(-1, Prefs.getPrefsInt(Prefs.ENDING_EPISODE_START));
        Assert.False(Prefs.getPrefsBoolean(Prefs.FESTIVAL_START));
        Assert.Equal(200, Prefs.getPrefsGold());
    }
}
