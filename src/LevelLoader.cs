/*
 * Loads build index i + 1, so 0 loads scene 1, and under a Pro licence the load is asynchronous.
 */
using UnityEngine;

public class LevelLoader
{
    public static void LoadLevel(int i)
    {
        if (Application.HasProLicense())
        {
            Application.LoadLevelAsync(i + 1);
        }
        else
        {
            Application.LoadLevel(i + 1);
        }
    }
}
