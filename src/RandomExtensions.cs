/*
 * Picks a uniformly random element with Unity's integer Range, whose upper bound is exclusive, and
 * an empty input throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RandomExtensions
{
    public static T Rnd<T>(this T[] items)
    {
        return items[UnityEngine.Random.Range(0, items.Length)];
    }

    public static T Rnd<T>(this IEnumerable<T> items)
    {
        return items.ToList()[UnityEngine.Random.Range(0, items.Count())];
    }
}
