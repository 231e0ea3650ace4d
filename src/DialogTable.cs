/*
 * Holds one row of dialog data with every field kept as a string; numeric fields are exposed as
 * int properties that parse on each read and format on each write.
 */
using UnityEngine;

public class DialogTable
{
	/// <summary>
	/// Setting idx to 42 stores "42", and reading it parses back 42; only the int setter writes
	/// this field, so the parse always sees a number.
	/// </summary>
	private string		mIdx			= "0";
	public int idx
	{
		get
		{
			return int.Parse(mIdx);
		}
		set
		{
			mIdx = value.ToString();
		}
	}

	/// <summary>
	/// Unlike idx, ani defaults to "-1", so an unset row reads -1.
	/// </summary>
	private string		mAni			= "-1";
	public int ani
	{
		get
		{
			return int.Parse(mAni);
		}
		set
		{
			mAni = value.ToString();
		}
	}

	/// <summary>
	/// String setters call value.ToString(), so assigning null throws NullReferenceException
	/// instead of storing null; an unset field reads as an empty string.
	/// </summary>
	private string		mBackground		= string.Empty;
	public string background
	{
		get
		{
			return mBackground;
		}
		set
		{
			mBackground = value.ToString();
		}
	}

	private string		mBgm			= string.Empty;
	public string bgm
	{
		get
		{
			return mBgm;
		}
		set
		{
			mBgm = value.ToString();
		}
	}

	private string		mSoundEffect	= string.Empty;
	public string soundEffect
	{
		get
		{
			return mSoundEffect;
		}
		set
		{
			mSoundEffect = value.ToString();
		}
	}

	/// <summary>
	/// character_1, name_1 and face_1 have the same shape as their _2 counterparts: plain strings
	/// that default to empty.
	/// </summary>
	private string		mCharacter_1	= string.Empty;
	public string character_1
	{
		get
		{
			return mCharacter_1;
		}
		set
		{
			mCharacter_1 = value.ToString();
		}
	}

	/// <summary>
	/// Reads 0 until set, like chrPos_2.
	/// </summary>
	private string		mChrPos_1		= "0";
	public int chrPos_1
	{
		get
		{
			return int.Parse(mChrPos_1);
		}
		set
		{
			mChrPos_1 = value.ToString();
		}
	}

	private string		mName_1			= string.Empty;
	public string name_1
	{
		get
		{
			return mName_1;
		}
		set
		{
			mName_1 = value.ToString();
		}
	}

	private string		mCharacter_2	= string.Empty;
	public string character_2
	{
		get
		{
			return mCharacter_2;
		}
		set
		{
			mCharacter_2 = value.ToString();
		}
	}

	private string		mChrPos_2		= "0";
	public int chrPos_2
	{
		get
		{
			return int.Parse(mChrPos_2);
		}
		set
		{
			mChrPos_2 = value.ToString();
		}
	}

	private string		mName_2			= string.Empty;
	public string name_2
	{
		get
		{
			return mName_2;
		}
		set
		{
			mName_2 = value.ToString();
		}
	}

	/// <summary>
	/// chrFocus, tag_type and end default to -1 rather than 0.
	/// </summary>
	private string		mChrFocus		= "-1";
	public int chrFocus
	{
		get
		{
			return int.Parse(mChrFocus);
		}
		set
		{
			mChrFocus = value.ToString();
		}
	}

	/// <summary>
	/// line_0 to line_2 are three separate fields with no indexer, so callers pick one by name.
	/// </summary>
	private string		mLine_0			= string.Empty;
	public string line_0
	{
		get
		{
			return mLine_0;
		}
		set
		{
			mLine_0 = value.ToString();
		}
	}
	private string		mLine_1			= string.Empty;
	public string line_1
	{
		get
		{
			return mLine_1;
		}
		set
		{
			mLine_1 = value.ToString();
		}
	}
	private string		mLine_2			= string.Empty;
	public string line_2
	{
		get
		{
			return mLine_2;
		}
		set
		{
			mLine_2 = value.ToString();
		}
	}

	private string		mFace_1			= string.Empty;
	public string face_1
	{
		get
		{
			return mFace_1;
		}
		set
		{
			mFace_1 = value.ToString();
		}
	}

	private string		mFace_2			= string.Empty;
	public string face_2
	{
		get
		{
			return mFace_2;
		}
		set
		{
			mFace_2 = value.ToString();
		}
	}

	/// <summary>
	/// favorPoint_0 to favorPoint_2 each default to 0 and parse the same way idx does.
	/// </summary>
	private string		mFavorPoint_0	= "0";
	public int favorPoint_0
	{
		get
		{
			return int.Parse(mFavorPoint_0);
		}
		set
		{
			mFavorPoint_0 = value.ToString();
		}
	}
	private string		mFavorPoint_1	= "0";
	public int favorPoint_1
	{
		get
		{
			return int.Parse(mFavorPoint_1);
		}
		set
		{
			mFavorPoint_1 = value.ToString();
		}
	}
	private string		mFavorPoint_2	= "0";
	public int favorPoint_2
	{
		get
		{
			return int.Parse(mFavorPoint_2);
		}
		set
		{
			mFavorPoint_2 = value.ToString();
		}
	}

	private string		mIllust			= string.Empty;
	public string illust
	{
		get
		{
			return mIllust;
		}
		set
		{
			mIllust = value.ToString();
		}
	}

	private string		mSymbol_img		= string.Empty;
	public string symbol_img
	{
		get
		{
			return mSymbol_img;
		}
		set
		{
			mSymbol_img = value.ToString();
		}
	}

	private string		mTag_type		= "-1";
	public int tag_type
	{
		get
		{
			return int.Parse(mTag_type);
		}
		set
		{
			mTag_type = value.ToString();
		}
	}

	/// <summary>
	/// The properties share no state; each reads and writes only its own backing string.
	/// </summary>
	private string		mEnd			= "-1";
	public int end
	{
		get
		{
			return int.Parse(mEnd);
		}
		set
		{
			mEnd = value.ToString();
		}
	}
}
