/*
 * Holds the screen-relative layout sizes and GUI styles used by GUI code elsewhere, and draws
 * shadowed labels and textured buttons with them. The static constructor runs Init, which reads a
 * banner flag and a bundle id from Resources text files, sizes buttons and the banner from the
 * shorter screen side, builds the text styles and caches every texture under Images/Interface/UI
 * by name. Setting FontColor or ShadowColor rebuilds the styles, and Reinit repeats the whole
 * setup.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Interface
{
    /// <summary>
    /// Set at the start of Init, before anything is loaded, so it reads true even if a later step
    /// fails.
    /// </summary>
    public static bool Inited = false;

    static Dictionary<string, Texture2D> textures;

    public static bool BannerShow = false;
    public static bool UseAccelerometer = false;

    private static float _defaultButtonSizeX;
    private static float _defaultButtonSizeY;
    private static float _bannerSizeX;
    private static float _bannerSizeY;
    private static Rect _bannerRect = new Rect(0, 0, 0, 0);

    private static Rect fullScreen;

    public static string BundleID;

    public static float ShadowShift = 0.003f;
    public static GUIStyle defaultStyle;
    public static GUIStyle TextStyle;
    public static GUIStyle ShadowTextStyle;
    private static Color fontColor = Color.white;
    private static Color shadowColor = Color.black;
    public static float FontCoeff = 12;

    public static string UserFontName = string.Empty;
    public static string KoreanFontName = "font";

    /// <summary>
    /// Runs Init once, before the first access to any static member.
    /// </summary>
    static Interface()
    {
        Init();
    }

    public static float defaultButtonSizeX
    {
        get { return _defaultButtonSizeX; }
    }

    public static float defaultButtonSizeY
    {
        get { return _defaultButtonSizeY; }
    }

    public static float bannerSizeX
    {
        get { return _bannerSizeX; }
    }

    public static float bannerSizeY
    {
        get { return _bannerSizeY; }
    }

    public static Rect bannerRect
    {
        get { return _bannerRect; }
    }

    public static Rect FullScreen
    {
        get { return fullScreen; }
    }

    public static Color FontColor
    {
        get { return fontColor; }

        set
        {
            fontColor = value;
            InitStyles();
        }

    }

    public static Color ShadowColor
    {
        get { return shadowColor; }

        set
        {
            shadowColor = value;
            InitStyles();
        }
    }

    /// <summary>
    /// Reinit calls this again, and the texture dictionary is recreated each time, because Add
    /// would throw on names already present from the first load.
    /// </summary>
    private static void Init()
    {
        Inited = true;

        BannerShow = GetBannerFromFile();
        SetBundleFromFile();



        // On a 1920x1080 screen the shorter side is 1080, which makes buttons 135 square.
        var size = Mathf.Min(Screen.width, Screen.height);
        _defaultButtonSizeX = size / 8f;
        _defaultButtonSizeY = size / 8f;

        if (BannerShow)

        {
            _bannerSizeX = Screen.width;
            // The banner height is 50 per 320 of the shorter side, so 1080 gives 168.75, and
            // FullScreen stops that far above the bottom so GUI drawn into it leaves the banner
            // strip free.
            _bannerSizeY = size * 50f / 320;
            _bannerRect = new Rect(0, Screen.height - _bannerSizeY, _bannerSizeX, _bannerSizeY);
            fullScreen = new Rect(0, 0, Screen.width, Screen.height - _bannerSizeY);
        }
        else
        {
            fullScreen = new Rect(0, 0, Screen.width, Screen.height);
        }

        InitStyles();

        textures = new Dictionary<string, Texture2D>();
        LoadResources();
    }

    /// <summary>
    /// Creates new style objects on every call, so a reference kept from before a colour change
    /// still holds the old colours.
    /// </summary>
    private static void InitStyles()
    {
        var size = Mathf.Min(Screen.width, Screen.height);

        defaultStyle = new GUIStyle();


        TextStyle = new GUIStyle();
        TextStyle.normal.textColor = FontColor;
        TextStyle.fontStyle = FontStyle.Bold;
        TextStyle.alignment = TextAnchor.MiddleCenter;
        // Font size is the shorter side divided by FontCoeff, truncated, so 1080 / 12 gives 90.
        TextStyle.fontSize = (int)(size / FontCoeff);

        ShadowTextStyle = new GUIStyle();
        ShadowTextStyle.fontStyle = FontStyle.Bold;
        ShadowTextStyle.alignment = TextAnchor.MiddleCenter;
        ShadowTextStyle.fontSize = (int)(size / FontCoeff);
        ShadowTextStyle.normal.textColor = ShadowColor;

        // A user font name takes priority over the Korean fallback, and if the named font fails to
        // load the styles keep the default font without trying the Korean one.
        if (UserFontName != string.Empty)
        {
            var res = Resources.Load("Fonts/" + UserFontName) as Font;
            if (res != null)
            {
                TextStyle.font = res;
                ShadowTextStyle.font = res;
                defaultStyle.font = res;
            }
        }
        else if (Localizator.defaultLanguage == SystemLanguage.Korean)
        {
            var res = Resources.Load("Fonts/" + KoreanFontName) as Font;
            if (res != null)
            {
                TextStyle.font = res;
                ShadowTextStyle.font = res;
                defaultStyle.font = res;
            }
        }

    }

    /// <summary>
    /// A missing asset, which leaves textAsset null, or text that bool.Parse rejects both log an
    /// error and leave the banner off.
    /// </summary>
    private static bool GetBannerFromFile()
    {
        try
        {
            const string filePath = "banner";
            var textAsset = Resources.Load(filePath) as TextAsset;
            return bool.Parse(textAsset.text);
        }
        catch
        {
            Debug.LogError("Banner file not found");
        }

        return false;
    }

    /// <summary>
    /// On failure BundleID keeps its previous value, which is null on the first run.
    /// </summary>
    private static void SetBundleFromFile()
    {
        try
        {
            const string filePath = "bundle";
            var textAsset = Resources.Load(filePath) as TextAsset;
            BundleID = textAsset.text;
        }
        catch
        {
            Debug.Log("Can't read bundle id!");
        }

    }

    /// <summary>
    /// Rereads both files, recomputes sizes from the current screen, rebuilds the styles and
    /// reloads all textures.
    /// </summary>
    public static void Reinit()
    {
        Init();
    }

    /// <summary>
    /// Expects every asset in the folder to be a Texture2D with a unique name, since the foreach
    /// cast and Add both throw otherwise.
    /// </summary>
    private static void LoadResources()
    {
        var objs = Resources.LoadAll("Images/Interface/UI");

        foreach (Texture2D obj in objs)
        {
            textures.Add(obj.name, obj);
        }
    }

    /// <summary>
    /// Matching is case-sensitive on the start of the name, the order follows the dictionary's
    /// enumeration, and an empty prefix returns every texture.
    /// </summary>
    public static Texture2D[] GetTextures(string firstLetters)
    {
        var list = new List<Texture2D>();

        foreach (string value in textures.Keys)
        {
            if (value.StartsWith(firstLetters))
            {
                list.Add(textures[value]);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException rather than returning null.
    /// </summary>
    public static Texture2D GetTexture(string name)
    {
        return textures[name];
    }

    /// <summary>
    /// Closable everywhere except the iPhone player.
    /// </summary>
    public static bool IsClosable()
    {
        return Application.platform != RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// With no stored UseAccelerometer preference the default of 1 turns the accelerometer on, and
    /// only a stored 0 turns it off.
    /// </summary>
    public static void LoadControlsSettings()
    {
        if (PlayerPrefs.GetInt("UseAccelerometer", 1) == 0)
        {
            UseAccelerometer = false;
        }
        else
        {
            UseAccelerometer = true;
        }
    }

    /// <summary>
    /// The shift is a fraction of the screen size, so 0.003 moves the shadow about 5.8 pixels right
    /// and 3.2 down on 1920x1080.
    /// </summary>
    static Rect GetShadowRect(Rect rect)
    {
        return new Rect(rect.x + ShadowShift * Screen.width, rect.y + ShadowShift * Screen.height, rect.width, rect.height);
    }

    /// <summary>
    /// The shadow is drawn first so the main text paints over it, and the copied styles differ from
    /// the shared ones only in alignment.
    /// </summary>
    public static void ShadowLabel(Rect rect, string text, TextAnchor anchor)
    {
        GUI.Label(GetShadowRect(rect), text, new GUIStyle(ShadowTextStyle){alignment = anchor});
        GUI.Label(rect, text, new GUIStyle(TextStyle){alignment = anchor});
    }

    /// <summary>
    /// Uses the shared styles unchanged, so the text is centred.
    /// </summary>
    public static void ShadowLabel(Rect rect, string text)
    {
        GUI.Label(GetShadowRect(rect), text, ShadowTextStyle);
        GUI.Label(rect, text, TextStyle);
    }

    public static void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style)
    {
        GUI.Label(GetShadowRect(rect), text, shadow_style);
        GUI.Label(rect, text, style);
    }






    /// <summary>
    /// Draws a three-piece button: a left cap 1.5 button widths wide outside centerRect's left edge
    /// (202.5 pixels when buttons are 135), a right cap rightWidth wide outside its right edge and
    /// the labelled centre, then one invisible button over all three.
    /// </summary>
    public static bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth)
    {
        GUI.DrawTexture(new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, defaultButtonSizeX * 1.5f, centerRect.height), leftPart);

        GUI.DrawTexture(new Rect(centerRect.x + centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);

        GUI.DrawTexture(centerRect, centerPart);

        ShadowLabel(centerRect, text);

        // The clickable area runs from the left part's left end to the right part's right end.
        var r = new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, defaultButtonSizeX * 1.5f + centerRect.width + rightWidth, centerRect.height);
        return GUI.Button(r, string.Empty, defaultStyle);
    }

    //custom repeat button
    public static bool RepeatButton(Rect rect, Texture2D texture)
    {
        // Returns true while the mouse holds the button or while any touch lies inside the rect,
        // edges included.
        if (GUI.RepeatButton(rect, texture, defaultStyle))
        {
            return true;
        }

        // Touch y counts from the bottom and GUI y from the top, so the rect is flipped using
        // the screen's height.
        foreach (Touch touch in Input.touches)
        {
            if (touch.position.x >= rect.x && touch.position.x <= rect.x + rect.width && touch.position.y >= Screen.height - rect.y - rect.height && touch.position.y <= Screen.height - rect.y)
            {
                return true;
            }
        }

        return false;
    }

    //custom Button
    public static bool Button(Rect rect, Texture2D texture, bool onEnd = true)
    {

        // The defaultStyle carries no background, so only the texture shows.
        return GUI.Button(rect, texture, defaultStyle);
    }
}
