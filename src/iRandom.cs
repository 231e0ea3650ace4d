using System;
using UnityEngine;

/// <summary>
/// One Random, seeded from the clock on first use, serves every call, so calls in quick
/// succession still differ.
/// </summary>
public sealed class iRandom
{
    public iRandom ()
    {
    }

    static System.Random sRandom = null;

    public static System.Random Random()
    {
        if (sRandom == null)
        {
            int iseed = unchecked((int)DateTime.Now.Ticks);
            sRandom = new System.Random(iseed);
        }
        return sRandom;
    }

    public static int Range(int start, int end)
    {
        // end is exclusive: Range(1, 4) yields 1 to 3; throws if start is greater than end.
        return Random().Next(start, end);
    }
}
