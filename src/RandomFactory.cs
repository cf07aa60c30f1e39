/*
 * Holds prefabs and returns one by index or at random, where an out-of-range index, or GetRandom
 * on an empty array, gives null.
 */
using System;
using UnityEngine;

public class RandomFactory
{
    public GameObject[] Objects;

    public GameObject Get(int i)
    {
        if (i >= 0 && i < Objects.Length)
        {
            return Objects[i];
        }
        return null;
    }

    public GameObject GetRandom()
    {
        return Get(UnityEngine.Random.Range(0, Objects.Length));
    }
}
