/*
 * Sets up a male character's face and outfit. The face name picks either an animated face object
 * or a static face sprite. The character number picks a resource folder, from which the clothes
 * and black-layer sprites are loaded through ResourceManager.
 */
using UnityEngine;

public class Man: MonoBehaviour {
    public GameObject face;
    public GameObject faceAni;
    public GameObject clothes;
    public GameObject black;
    
    public void characterSetting(int manNo, int clothesNo = 0, string faceName = "") {
        this.gameObject.SetActive(true);
        // Only the names b1 through b6 switch to the animated face. Any other name, including the
        // default, is assigned as the static face's sprite name.
        if ("b1".Equals(faceName) || "b2".Equals(faceName) || "b3".Equals(faceName) || "b4".Equals(faceName) || "b5".Equals(faceName) || "b6".Equals(faceName)) {
            face.SetActive(false);
            faceAni.SetActive(true);//character/Man/Hamin/blinkk => spine
        } else {
            faceAni.SetActive(false);
            face.GetComponent<UISprite>().spriteName = faceName;
            face.SetActive(true);//character/Man/Hamin/B6
        }    

        // Numbers 1 to 5 each map to their own folder. Clothes are numbered from 1 in sprite
        // names, so manNo 3 with clothesNo 0 gives b3_d1 and b3_out_1.
        if (manNo < 6) {
            string manFolder = string.Empty;        
            switch (manNo) {
                case 1: manFolder = "Dohyeon"; break;
                case 2: manFolder = "Yeolmae"; break;
                case 3: manFolder = "Hajun"; break;
                case 4: manFolder = "Ino"; break;
                case 5: manFolder = "ParkJin"; break;
            }

            string folderPath = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("Character/Man/{0}"
                , manFolder).ToString();

            string clothesName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("b{0}_d{1}"
                , manNo 
                , (clothesNo + 1)
            ).ToString();

            string blackName = MonoSingleton<Strings>.Instance.sbBuilder().AppendFormat("b{0}_out_{1}"
                , manNo 
                , (clothesNo + 1)
            ).ToString();

            clothes.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes(folderPath, clothesName);
            // The black object is optional, and objects without it skip that sprite.
            if (black != null) {
                black.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes(folderPath, blackName);
            }
        } else {
            if(black != null) {
                black.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<ResourceManager>.Instance.GetSpriteRes("Character/Man/Haemin", "b6_out_1");
            }
        }
    }
}
