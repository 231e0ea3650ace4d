using System;
using UnityEngine;

/// <summary>
/// Each call seeds a new Random from the clock, so calls within the same tick return the same
/// value.
/// </summary>
public sealed class iRandom
{
    public iRandom ()
    {
    }

    public static System.Random Random()
    {
        int iseed = unchecked((int)DateTime.Now.Ticks);
        return new System.Random(iseed);
    }

    public static int Range(int start, int end)
    {
        // end is exclusive: Range(1, 4) yields 1 to 3; throws if start is greater than end.
        return Random().Next(start, end);
    }
}
