/*
 * Holds localized UI text arrays and numeric tables as public fields on a singleton component.
 * Every Localization.Get call runs in the field initializers, so the text is fetched when the
 * component is constructed and the arrays keep what was returned at that moment. Numeric tables
 * are stored as strings, so callers parse them, and several arrays line up by index.
 */
using UnityEngine;
using System.Text;

public class Strings : MonoSingleton<Strings> {
	/// <summary>
	/// Six entries; index i holds key MAN_NAME_(i+1), so index 0 is MAN_NAME_1.
	/// </summary>
	public	string[]	MAN_NAME						= {Localization.Get("MAN_NAME_1"), Localization.Get("MAN_NAME_2"), Localization.Get("MAN_NAME_3"), Localization.Get("MAN_NAME_4"), Localization.Get("MAN_NAME_5"), Localization.Get("MAN_NAME_6")};

	/// <summary>
	/// Five entries, so valid indexes run from 0 to 4, the same count as MAN_IDCARD_PROFILE.
	/// </summary>
	public	string[]	MAN_LOOK_CHANGE_MENT			= { Localization.Get("MAN_LOOK_CHANGE_MENT_1"),  Localization.Get("MAN_LOOK_CHANGE_MENT_2"),  Localization.Get("MAN_LOOK_CHANGE_MENT_3"),  Localization.Get("MAN_LOOK_CHANGE_MENT_4"),  Localization.Get("MAN_LOOK_CHANGE_MENT_5") };

	/// <summary>
	/// Five profile entries, each at index i from key MAN_IDCARD_PROFILE_(i+1).
	/// </summary>
	public	string[]	MAN_IDCARD_PROFILE				= { Localization.Get("MAN_IDCARD_PROFILE_1"), Localization.Get("MAN_IDCARD_PROFILE_2"), Localization.Get("MAN_IDCARD_PROFILE_3"), Localization.Get("MAN_IDCARD_PROFILE_4"), Localization.Get("MAN_IDCARD_PROFILE_5") };

	/// <summary>
	/// A jagged table of five rows with five names each; the second and third rows split the
	/// ROMANTIC keys into 1 to 5 and 6 to 10, so GIRL_ITEM_NAME[2][0] is ROMANTIC-TYPE_6.
	/// </summary>
	public	string[][]	GIRL_ITEM_NAME					= { 	new string[]{ Localization.Get("GIRL_ITEM_CASUAL-TYPE_1"), Localization.Get("GIRL_ITEM_CASUAL-TYPE_2"), Localization.Get("GIRL_ITEM_CASUAL-TYPE_3"), Localization.Get("GIRL_ITEM_CASUAL-TYPE_4"), Localization.Get("GIRL_ITEM_CASUAL-TYPE_5") }, 
																							new string[]{ Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_1"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_2"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_3"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_4"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_5") },
																							new string[]{ Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_6"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_7"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_8"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_9"), Localization.Get("GIRL_ITEM_ROMANTIC-TYPE_10") },
																							new string[]{ Localization.Get("GIRL_ITEM_MODERN-TYPE_1"), Localization.Get("GIRL_ITEM_MODERN-TYPE_2"), Localization.Get("GIRL_ITEM_MODERN-TYPE_3"), Localization.Get("GIRL_ITEM_MODERN-TYPE_4"), Localization.Get("GIRL_ITEM_MODERN-TYPE_5") },
																							new string[]{ Localization.Get("GIRL_ITEM_OTHER-TYPE_1"), Localization.Get("GIRL_ITEM_OTHER-TYPE_2"), Localization.Get("GIRL_ITEM_OTHER-TYPE_3"), Localization.Get("GIRL_ITEM_OTHER-TYPE_4"), Localization.Get("GIRL_ITEM_OTHER-TYPE_5") }
																						};
	/// <summary>
	/// Six set names, the same length as the GOLD and CHARM arrays below, while each GIRL_ITEM_NAME
	/// row holds five.
	/// </summary>
	public	string[]	GIRL_SET_ITEM_NAME				= { Localization.Get("GIRL_SET_ITEM_NAME_1"),  Localization.Get("GIRL_SET_ITEM_NAME_2"),  Localization.Get("GIRL_SET_ITEM_NAME_3"),  Localization.Get("GIRL_SET_ITEM_NAME_4"),  Localization.Get("GIRL_SET_ITEM_NAME_5"),  Localization.Get("GIRL_SET_ITEM_NAME_6") };

	/// <summary>
	/// Six numeric strings; reading one as a number needs int.Parse, for example
	/// int.Parse(GIRL_ITEM_GOLD[5]) gives 24000.
	/// </summary>
	public	string[]	GIRL_ITEM_GOLD					= { "2000", "4000", "6000", "8000", "10000", "24000" };

	/// <summary>
	/// Index-matched with GIRL_PREMIUMITEM_CHARM: each of the first five premium values is five
	/// more than the value here, and the last is 175 against 150.
	/// </summary>
	public	string[]	GIRL_ITEM_CHARM					= { "10", "20", "30", "40", "50", "150" };

	public	string[]	GIRL_PREMIUMITEM_CHARM			= { "15", "25", "35", "45", "55", "175" };

	/// <summary>
	/// Stored as an int, unlike the string tables; the six GIRL_PREMIUMITEM_CHARM values add up to
	/// 350, while the six GIRL_ITEM_CHARM values add up to 300.
	/// </summary>
	public	int			GIRL_MAX_CHARM					= 350;

	/// <summary>
	/// Three entries, indexes 0 to 2.
	/// </summary>
	public	string[]	MAN_LOOK_NAME					= { Localization.Get("MAN_LOOK_NAME_1"),  Localization.Get("MAN_LOOK_NAME_2"),  Localization.Get("MAN_LOOK_NAME_3") };

	/// <summary>
	/// Each GOLD_ string holds the number in its own name, ready for display or for int.Parse.
	/// </summary>
	public	string		GOLD_1000						= "1000";
	public	string		GOLD_2000						= "2000";
	public	string		GOLD_3000						= "3000";
	public	string		GOLD_4000						= "4000";

	/// <summary>
	/// Four entries, indexes 0 to 3.
	/// </summary>
	public	string[]	FESTIVAL_REWARD_MENT			= { Localization.Get("FESTIVAL_REWARD_MENT_1"),  Localization.Get("FESTIVAL_REWARD_MENT_2"),  Localization.Get("FESTIVAL_REWARD_MENT_3"),  Localization.Get("FESTIVAL_REWARD_MENT_4") };

	/// <summary>
	/// Six ascending numeric strings from "180" to "500", parsed like the other string tables.
	/// </summary>
	public	string[]	ENDING_TOTAL_CHARM				= { "180", "260", "390", "440", "450", "500" };

	/// <summary>
	/// Seven rows of five; slot 0 of each row is string.Empty, so the localized lines sit at 1 to
	/// 4, and MAN_EVERYDAY[r][k] holds key MAN_EVERYDAY_(r+1)-k.
	/// </summary>
	public	string[][]	MAN_EVERYDAY					= { 	new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_1-1"),  Localization.Get("MAN_EVERYDAY_1-2"),  Localization.Get("MAN_EVERYDAY_1-3"),  Localization.Get("MAN_EVERYDAY_1-4") }, 
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_2-1"),  Localization.Get("MAN_EVERYDAY_2-2"),  Localization.Get("MAN_EVERYDAY_2-3"),  Localization.Get("MAN_EVERYDAY_2-4") },
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_3-1"),  Localization.Get("MAN_EVERYDAY_3-2"),  Localization.Get("MAN_EVERYDAY_3-3"),  Localization.Get("MAN_EVERYDAY_3-4") }, 
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_4-1"),  Localization.Get("MAN_EVERYDAY_4-2"),  Localization.Get("MAN_EVERYDAY_4-3"),  Localization.Get("MAN_EVERYDAY_4-4") }, 
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_5-1"),  Localization.Get("MAN_EVERYDAY_5-2"),  Localization.Get("MAN_EVERYDAY_5-3"),  Localization.Get("MAN_EVERYDAY_5-4") },
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_6-1"),  Localization.Get("MAN_EVERYDAY_6-2"),  Localization.Get("MAN_EVERYDAY_6-3"),  Localization.Get("MAN_EVERYDAY_6-4") }, 
																new string[]{ string.Empty, Localization.Get("MAN_EVERYDAY_7-1"),  Localization.Get("MAN_EVERYDAY_7-2"),  Localization.Get("MAN_EVERYDAY_7-3"),  Localization.Get("MAN_EVERYDAY_7-4") }
															};
	/// <summary>
	/// Three levels, 6 by 3 by 3; DATE_POPUP_MENT[a][b][c] holds key DATE_POPUP_(a+1)_(b+1)-(c+1),
	/// so [0][1][2] is DATE_POPUP_1_2-3.
	/// </summary>
	public	string[][][]DATE_POPUP_MENT					= { 	new string[][]{	new string[]{  Localization.Get("DATE_POPUP_1_1-1"), Localization.Get("DATE_POPUP_1_1-2"), Localization.Get("DATE_POPUP_1_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_1_2-1"),  Localization.Get("DATE_POPUP_1_2-2"),  Localization.Get("DATE_POPUP_1_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_1_3-1"),  Localization.Get("DATE_POPUP_1_3-2"),  Localization.Get("DATE_POPUP_1_3-3") } },
																new string[][]{ new string[]{  Localization.Get("DATE_POPUP_2_1-1"), Localization.Get("DATE_POPUP_2_1-2"), Localization.Get("DATE_POPUP_2_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_2_2-1"),  Localization.Get("DATE_POPUP_2_2-2"),  Localization.Get("DATE_POPUP_2_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_2_3-1"),  Localization.Get("DATE_POPUP_2_3-2"),  Localization.Get("DATE_POPUP_2_3-3") } },
																new string[][]{ new string[]{  Localization.Get("DATE_POPUP_3_1-1"), Localization.Get("DATE_POPUP_3_1-2"), Localization.Get("DATE_POPUP_3_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_3_2-1"),  Localization.Get("DATE_POPUP_3_2-2"),  Localization.Get("DATE_POPUP_3_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_3_3-1"),  Localization.Get("DATE_POPUP_3_3-2"),  Localization.Get("DATE_POPUP_3_3-3") } },
																new string[][]{	new string[]{  Localization.Get("DATE_POPUP_4_1-1"), Localization.Get("DATE_POPUP_4_1-2"), Localization.Get("DATE_POPUP_4_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_4_2-1"),  Localization.Get("DATE_POPUP_4_2-2"),  Localization.Get("DATE_POPUP_4_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_4_3-1"),  Localization.Get("DATE_POPUP_4_3-2"),  Localization.Get("DATE_POPUP_4_3-3") } },
																new string[][]{	new string[]{  Localization.Get("DATE_POPUP_5_1-1"), Localization.Get("DATE_POPUP_5_1-2"), Localization.Get("DATE_POPUP_5_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_5_2-1"),  Localization.Get("DATE_POPUP_5_2-2"),  Localization.Get("DATE_POPUP_5_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_5_3-1"),  Localization.Get("DATE_POPUP_5_3-2"),  Localization.Get("DATE_POPUP_5_3-3") } },
																new string[][]{	new string[]{  Localization.Get("DATE_POPUP_6_1-1"), Localization.Get("DATE_POPUP_6_1-2"), Localization.Get("DATE_POPUP_6_1-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_6_2-1"),  Localization.Get("DATE_POPUP_6_2-2"),  Localization.Get("DATE_POPUP_6_2-3") }, 
																new string[]{ Localization.Get("DATE_POPUP_6_3-1"),  Localization.Get("DATE_POPUP_6_3-2"),  Localization.Get("DATE_POPUP_6_3-3") } }
																};

	/// <summary>
	/// Returns a new, empty StringBuilder on each call; nothing is shared or cached between calls.
	/// </summary>
	public StringBuilder sbBuilder() {
		StringBuilder builder = new StringBuilder();
		return builder;
	}
}
