/*
 * Stores game progress and settings in Unity PlayerPrefs under the string keys held in its fields.
 * Each typed setter and getter checks security. When it is false, they use the raw key and
 * PlayerPrefs' own int, float or string slots. When it is true, they go through setPrefs and
 * getPrefs, which encrypt both key and value with AES256Cipher and keep everything as strings,
 * choosing the value type by matching the key against strGroup and floatGroup. The two modes use
 * different keys and formats, so data written under one setting is not found under the other.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoSingleton<PlayerPrefsManager> {
    /* key */
    public bool security = true;
    public string COUPON_USER = "coupon_user"; /* string */
    public string FIRST_PLAY = "first_play";
    public string PREFS_GOLD = "prefs_gold";
    public string EPISODE_NO = "episode_no";
    public string EPISODE_SELECT_MAN_NO = "episode_select_man_no";
    public string EPISODE_PLAY_COUNT = "episode_play_count";
    public string EPISOCE_CHOICE = "story_choice"; /* string */
    public string BGM_VOLUME = "bgm_volume"; /* float */
    public string EFFECT_VOLUME = "effect_volume"; /* float */
    public string BGM_MUTE = "bgm_mute";
    public string EFFECT_MUTE = "effect_mute";
    public string USER_NAME = "user_name"; /* string */
    public string GIRL_ITEM = "girl_item";
    public string GIRL_ITEM_ON = "girl_item_on";
    public string MAN_ITEM = "man_item";
    public string MAN_ITEM_ON = "man_item_on";
    public string LOOK_CHARM_SCORE = "look_charm_score";
    public string CHARM_SCORE = "charm_score";
    public string MINICUT = "minicut";
    public string MAN_EVERYDAY = "man_everyday";
    public string DATE_ILLUST = "date_illust";
    public string ENDING_ILLUST = "ending_illust";
    public string ENDING_EPISODE_START = "ending_episode_start";
    public string ENDING_MAN = "ending_man";
    public string ATTEND_KEY = "attend_key";
    public string VIDEO_AD_COUNT = "video_ad_count"; /* 광고재시청 로컬카운트제한용  */
    public string VIDEO_AD_KEY = "video_ad_key"; /*광고 재사용하지않도록 완료 키 값*/
    public string DATE_CLEAR = "date_clear";
    public string DATE_ENTER = "date_enter";
    public string DATE_MARBLE_DICE = "date_marble_dice";
    public string DATE_MARBLE_MARKER_POSITION = "date_marble_marker_position";
    public string DATE_MARBLE_GOLD = "date_marble_gold";

    /**
     * @from 2016-01-29
     * @desc 만우절 이벤트
     *   이벤트 기간에 한 번만 보여주어야 하는 것들의 PrefsKey 목록
     **/
    public string FESTIVAL_START = "festival_start";
    public string FESTIVAL_END = "festival_end";
    public string FESTIVAL_FIRST_REWARD = "festival_first_reward";


    /**
     * @from 2016-02-29
     * @desc 비타민 데이트 방학 이벤트
     **/
    public string VACATION_PROLOGUE_END = "vacation_prologue_end";
    public string VACATION_END = "vacation_end";
    public string VACATION_CHARM_POPUP = "vacation_charm_popup"; /* 방학 이벤트 매력도 록업 알림 */

    public string GOLD_EVENT = "gold_event"; /* 구매시 어뷰징 방지*/
    public string KAKAO_YELLOW_KEY = "kakao_yellow_key"; /* 카카오 profileNickname*/
    public string REVIEW_KEY = "review_key";/*리뷰 여부 저장 키값*/


    /// <summary>
    /// These hold the key fragments whose values are stored as strings or floats in secure mode.
    /// Any other key is treated as an int.
    /// </summary>
    string[] strGroup;
    string[] floatGroup;

    /// <summary>
    /// Field initializers run before this body, so the arrays capture the key strings already
    /// assigned above.
    /// </summary>
    public PlayerPrefsManager() {
        strGroup = new string[] {
            COUPON_USER,
            EPISOCE_CHOICE,
            USER_NAME,
            ATTEND_KEY,
            VIDEO_AD_KEY
        };
        floatGroup = new string[] {
            BGM_VOLUME,
            EFFECT_VOLUME
        };
    }

    /**
     * 닉네임 리셋 처리
     **/
    public void dataReset() {
        /* 매력 점수 */
        for(int i = 0; i < 6; i++) {
            string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}"
                , MonoSingleton<PlayerPrefsManager>.Instance.CHARM_SCORE
                , (i + 1)
            ).ToString();
            delatePrefKey(key);
        }
        /* 스토리 선택 여부 */
        for(int i = 1; i <= 3; i++) {
            string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}"
                , MonoSingleton<PlayerPrefsManager>.Instance.EPISOCE_CHOICE
                , i
            ).ToString();
            delatePrefKey(key);
        }
        /* 에피소드 재생 회차 */
        delatePrefKey(EPISODE_NO);
        /* 에피소드 기억 남자 고유번호 */
        delatePrefKey(EPISODE_SELECT_MAN_NO);
        /* 엔딩 시작 될 퀘스트 번호 */
        setPrefsInt(ENDING_EPISODE_START, -1);
        /* 데이트 클리어 */
        for(int dateNo = 1; dateNo <= 6; dateNo++) {
            for(int storyCoount = 1; storyCoount <= 3; storyCoount++) {
                string key = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("{0}_{1}_{2}", 
                    MonoSingleton<PlayerPrefsManager>.Instance.DATE_CLEAR,
                    dateNo, 
                    storyCoount
                ).ToString();
                delatePrefKey(key);
            }
        }
        /*데이트 별찾기 주사위 게임  횟수 초기화 */
        delatePrefKey(DATE_MARBLE_DICE);
        /* 보드판 마커 위치 초기화*/
        delatePrefKey(DATE_MARBLE_GOLD);
        // The marker position gets -1 for the same reason as the ending start: a deleted key would
        // read as 0.
        setPrefsInt(DATE_MARBLE_MARKER_POSITION, -1);

        /* 만우절 이벤트 */
        if(!getPrefsBoolean(FESTIVAL_FIRST_REWARD)) {/* 이벤트 시작 팝업 이후 리셋됨 */
            delatePrefKey(FESTIVAL_START);
            delatePrefKey(FESTIVAL_END);
        }

        /* 방학 이벤트 */
        delatePrefKey(VACATION_PROLOGUE_END);
        delatePrefKey(VACATION_END);
        delatePrefKey(VACATION_CHARM_POPUP);
    }

    /**
     * 키 삭제
     **/
    void delatePrefKey(string key) {
        // In secure mode the key is encrypted the same way setPrefs encrypts it, so the delete
        // reaches the entry written there.
        if (security) {
            string newEncryKey = MonoSingleton<AES256Cipher>.Instance.AES_encrypt(key);
            PlayerPrefs.DeleteKey(newEncryKey);
        } else {
            PlayerPrefs.DeleteKey(key);
        }
    }

    /**
     * 구매 골드 저장
     **/
    public void setPrefsGold(int gold) {
        // Plays the coin sound before updating. The stored total counts as 0 when absent and is
        // increased by gold. For example, a stored 100 plus gold 50 gives 150, and a negative
        // amount lowers the total.
        MonoSingleton<StartMain>.Instance.playSingleffect("coin");
        if (security) {

            /* security */
            int newGold = System.Convert.ToInt32(getPrefs(PREFS_GOLD)) + gold;
            setPrefs(PREFS_GOLD, newGold);
        } else {
            int newGold = PlayerPrefs.GetInt(PREFS_GOLD) + gold;
            PlayerPrefs.SetInt(PREFS_GOLD, newGold);
        }
    }

    /**
     * int type
     **/
    public void setPrefsInt(string name, int num) {
        if (security) {
            setPrefs(name, num);
        } else {
            PlayerPrefs.SetInt(name, num);
        } 
    }

    /**
     * string type
     **/
    public void setPrefsString(string name, string data) {
        if (security) {
            setPrefs(name, data);
        } else {
            PlayerPrefs.SetString(name, data);
        }
    }

    /**
     * bool type
     **/ 
    public void setPrefsBoolean(string name, bool data) {
        // Booleans are kept as ints in both modes, 1 for true and 0 for false.
        int flag;
        if (data) {
            flag = 1;
        } else {
            flag = 0;
        }
        if (security) {
            setPrefs(name, flag);
        } else {
            PlayerPrefs.SetInt(name, flag);
        }
    }
    /**
     * float type
     **/ 
    public void setPrefsFloat(string name, float num) {
        if (security) {
            setPrefs(name, num);
        } else {
            PlayerPrefs.SetFloat(name, num);
        }
    }


    /**
     * 골드 저장값 읽기
     **/
    public int getPrefsGold() {
        return getPrefsInt(PREFS_GOLD);
    }

    /**
     * int type
     **/
    public int getPrefsInt(string name) {
        // In secure mode, the decrypted text, or 0 for a missing key, is parsed with
        // Convert.ToInt32.
        if (security) {
            return System.Convert.ToInt32(getPrefs(name));
        } else {
            return PlayerPrefs.GetInt(name);
        } 
    }
    /**
     * string type
     **/
    public string getPrefsString(string name) {
        if (security) {
            return (string)getPrefs(name);
        } else {
            return PlayerPrefs.GetString(name);
        } 
    }
    /**
     * bool type
     **/
    public bool getPrefsBoolean(string name) {
        bool check = false;
        if (security) {
            // Any stored value other than 0 reads as true, and a missing key reads as false.
            if (System.Convert.ToInt32(getPrefs(name)) == 0) {
                check = false;
            } else {
                check = true;
            }
        } else {
            if (PlayerPrefs.GetInt(name) == 0) {
                check = false;
            } else {
                check = true;
            }
        }
        return check;
    }
    /**
     * float type
     **/ 
    public float getPrefsFloat(string name) {
        if (security) {
            return System.Convert.ToSingle(getPrefs(name));
        } else {
            return PlayerPrefs.GetFloat(name);
        }
    }

    /**
     * 로컬 값 읽어오기
     * @param string key
     * @return object value(string,int, float)
     **/
    object getPrefs(string key) {
        // The key is encrypted before lookup. PlayerPrefs.GetString gives an empty string when no
        // entry exists, which is taken as no value. That case yields an empty string for string
        // keys and 0 for all others, so the typed getters see empty, 0 or false.
        string newEncryKey = MonoSingleton<AES256Cipher>.Instance.AES_encrypt(key);
        string value = PlayerPrefs.GetString(newEncryKey);
        object obj = null;
        if (string.Empty.Equals(value)) {/* 값이 없음 */
            if (checkStringPrefsKey(key)) {
                obj = string.Empty;
            } else {
                obj = 0;
            }
        } else {
            // Stored values come back as decrypted text, and the typed getters convert them to int
            // or float.
            obj = MonoSingleton<AES256Cipher>.Instance.AES_decrypt(value);
        }
        return obj;
    }

    /**
     * 로컬 저장
     * @param string key
     * @param Object param
     **/
    void setPrefs(string key, object param) {
        string paramStrl = null;

        string paramStr = null;
        int paramInt = 0;
        float paramFloat = 0;

        // The first matching group decides the conversion, and string keys are checked before
        // float keys. A float 0.5 for bgm_volume is saved as the text of 0.5, and an int 3 as "3",
        // before encryption.
        if (checkStringPrefsKey(key)) {
            paramStr = (string)param;
            paramStrl = paramStr;
        } else if (checkFloatPrefsKey(key)) {
            paramFloat = System.Convert.ToSingle(param);
            paramStrl = paramFloat.ToString();
        } else {
            paramInt = System.Convert.ToInt32(param);
            paramStrl = paramInt.ToString();
        }
        // Key and value are each encrypted, and the pair is saved with SetString whatever the
        // original type.
        string newEncryKey = MonoSingleton<AES256Cipher>.Instance.AES_encrypt(key);
        string newEncryValue = MonoSingleton<AES256Cipher>.Instance.AES_encrypt(paramStrl);
        PlayerPrefs.SetString(newEncryKey, newEncryValue);
    }

    /**
     * 스트링프리팹스 체크
     **/
    bool checkStringPrefsKey(string key) {
        // Matching is by substring, so composite keys such as story_choice_2 count as string keys
        // because they contain story_choice.
        for (int start = 0; start < strGroup.Length; start ++) {
            if (key.IndexOf(strGroup[start]) >= 0) {
                return true;
            }
        }
        return false;
    }
    /**
     * 플롯프리팹스 체크
     **/
    bool checkFloatPrefsKey(string key) {
        for (int start = 0; start < floatGroup.Length; start ++) {
            if (key.IndexOf(floatGroup[start]) >= 0) {
                return true;
            }
        }
        return false;
    }
}
