/*
 * Stores gold and cash as strings and parses them back to int on every read; puzzles returns null
 * until first set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyObject {

	string mGold = "0";
	string mCash = "0";
	List<int> mPuzzles;

	public int gold
	{
		get 
		{ 
			return int.Parse (mGold); 
		}
		set 
		{
			mGold = value.ToString(); 
		}
	}

	public int cash
	{
		get
		{
			return int.Parse( mCash );
		}
		set
		{
			mCash = value.ToString();
		}
	}
	
	public List<int> puzzles
	{
		get
		{
			return mPuzzles;
		}
		set
		{
			// Copies the list item by item, logging each, so later changes to the caller's list
			// are not reflected here.
			mPuzzles = new List<int>();
			for( int i = 0; i < value.Count; i++ )
			{
				Debug.Log( value[i] );
				mPuzzles.Add( value[i] );
			}
		}
	}
}
