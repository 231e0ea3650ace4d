// Stand-in for the dice asset's roller (Dice, Die), without physics: a roll spawns the die from the
// given object and leaves it at rest with a face picked at random pointing up; Die.value reads which
// face points up through the die's HitVector.
using System.Collections.Generic;
using UnityEngine;

public abstract class Die : MonoBehaviour
{
    public bool rolling { get; internal set; }

    protected virtual Vector3 HitVector(int side) { return Vector3.zero; }

    /// <summary>The side whose hit vector points up after the die's rotation; 0 when none does.</summary>
    public int value
    {
        get
        {
            for (int side = 1; side <= 6; side++)
            {
                Vector3 hit = HitVector(side);
                if (hit == Vector3.zero) continue;
                if (Vector3.Dot(transform.localRotation * hit, Vector3.up) > 0.9f) return side;
            }
            return 0;
        }
    }

    /// <summary>Turns the die so that this side points up (searches the axis-aligned rotations).</summary>
    internal void RestOn(int side)
    {
        for (int x = 0; x < 4; x++)
            for (int z = 0; z < 4; z++)
                for (int y = 0; y < 4; y++)
                {
                    Quaternion q = Quaternion.Euler(new Vector3(x * 90, y * 90, z * 90));
                    if (Vector3.Dot(q * HitVector(side), Vector3.up) > 0.9f) { transform.localRotation = q; return; }
                }
    }
}

public static class Dice
{
    static readonly List<KeyValuePair<string, Die>> dice = new List<KeyValuePair<string, Die>>();

    public static void Roll(GameObject dieObject, string name, string mat, Vector3 spawnPoint, Vector3 force)
    {
        GameObject spawned = Object.Instantiate(dieObject);
        spawned.SetActive(true);
        spawned.transform.localPosition = spawnPoint;
        Die die = spawned.GetComponent<Die>();
        die.RestOn(Random.Range(1, 7));
        die.rolling = false;
        dice.Add(new KeyValuePair<string, Die>(name, die));
    }

    /// <summary>The sum of the faces of the dice rolled under that name that are at rest.</summary>
    public static int Value(string name)
    {
        int total = 0;
        foreach (KeyValuePair<string, Die> d in dice)
            if (d.Key == name && d.Value != null && !d.Value.rolling) total += d.Value.value;
        return total;
    }

    public static void Clear()
    {
        foreach (KeyValuePair<string, Die> d in dice)
            if (d.Value != null) Object.Destroy(d.Value.gameObject);
        dice.Clear();
    }
}
