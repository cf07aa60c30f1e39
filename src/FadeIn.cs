/*
 * Fades the screen in from black for three seconds after each level load, drawing a one-pixel
 * texture over Interface.FullScreen and lerping its colour toward clear on each GUI call.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{

    private Texture2D black;

    void Start()
    {
        black = new Texture2D(1, 1);

        black.SetPixels(new[] { Color.black });

        black.Apply();
    }

    void OnGUI()
    {
        if (Time.timeSinceLevelLoad < 3f)
        {
            GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);
            black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad / 2f));
            black.Apply();
        }
    }
}
