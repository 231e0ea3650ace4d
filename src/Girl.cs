/*
 * Dresses a girl character by activating it and building UISprite names from numeric choices for
 * each part object. Every outfit part uses the pattern g_d{n}_{suffix}, with a fixed suffix per
 * part: pants 1, top 2, hair 3 and accessory 4.
 */
using UnityEngine;

public class Girl : MonoBehaviour {
    public GameObject hair;
    public GameObject[] faces;
    public GameObject clothes_top;
    public GameObject clothes_pants;
    public GameObject accessory;


    public void characterSetting (int makeupNo, int hairNo, int clothesTopNo, int clothesPantsNo, int accessoryNo) {
        this.gameObject.SetActive(true);

        // Face layers are numbered from 1. With makeupNo 2 and two face objects, the names are
        // g_e_2_1 and g_e_2_2.
        for (int i = 0; i < faces.Length; i++) {
            faces[i].GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("g_e_{0}_{1}"
                , makeupNo
                , (i+1)// makeLayout index 0~1 change to  1~2
            ).ToString();
        }
        hair.GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("g_d{0}_3" , hairNo).ToString();
        clothes_top.GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("g_d{0}_2" , clothesTopNo).ToString();
        clothes_pants.GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("g_d{0}_1" , clothesPantsNo).ToString();
        // An accessory number of 1 or less hides the accessory object and leaves its sprite name
        // unchanged.
        if (accessoryNo > 1) { 
            accessory.GetComponent<UISprite>().spriteName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("g_d{0}_4" , accessoryNo).ToString();            
            accessory.SetActive(true);
        } else {
            accessory.SetActive(false);
        }
    }
}
