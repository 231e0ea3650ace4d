/*
 * Fixed tables of sprite names for the girl's closet items and the set popups, looked up by index.
 */
using UnityEngine;

public class ImgDatas : MonoSingleton<ImgDatas>
{
    /// <summary>
    /// Six rows of five names each, read as [row][column], so valid rows are 0 to 5 and columns 0
    /// to 4; any other index throws IndexOutOfRangeException.
    /// </summary>
    public string[][] GIRL_ITEM_SPRITE_NAME = new string[][]{ new string[]{ "closet_a_a1", "closet_a_c2", "closet_a_c2b", "makeup_1", "closet_a_h2"},
                                                            new string[]{ "closet_a_a2", "closet_a_c3", "closet_a_c3b", "makeup_2", "closet_a_h3"},
                                                            new string[]{ "closet_a_a3", "closet_a_c4", "closet_a_c4b", "makeup_3", "closet_a_h4"},
                                                            new string[]{ "closet_a_a4", "closet_a_c5", "closet_a_c5b", "makeup_4", "closet_a_h5"},
                                                            new string[]{ "closet_a_a5", "closet_a_c6", "closet_a_c6b", "makeup_5", "closet_a_h6"},
                                                            new string[]{ "closet_a_a6", "closet_a_c7", "closet_a_c7b", "makeup_6", "closet_a_h7"}};

    /// <summary>
    /// Six names, paired with the rows above only by position, so valid indexes are 0 to 5.
    /// </summary>
    public string[] GIRL_SET_ITEM_SPRITE_NAME = new string[]{"popup_set_1","popup_set_2","popup_set_3","popup_set_4","popup_set_5","popup_set_6"};
}
