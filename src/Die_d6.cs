/*
 * Gives the base Die a unit axis vector for each face 1–6 of a six-sided die; any other number
 * yields zero.
 */
using UnityEngine;


public class Die_d6 : Die
{
	protected override Vector3 HitVector(int side) 
	{
		switch(side)
		{
		case 1 : return new Vector3(0, 0, 1);
		case 2 : return new Vector3(0, -1, 0);
		case 3 : return new Vector3(-1, 0, 0);
		case 4 : return new Vector3(1, 0, 0);
		case 5 : return new Vector3(0, 1, 0);
		case 6 : return new Vector3(0, 0, -1);
		}
		return Vector3.zero;
	}
}
