/*
 * Shows Facebook and Twitter buttons in the bottom corners when the links resource has entries for
 * the current bundle name. Start lays out the rects, then LoadLinks parses the links text asset
 * into three parallel arrays. SetLinks matches those arrays against a name built from the bundle
 * asset. OnGUI draws only the enabled buttons and opens the chosen link.
 */
using UnityEngine;

public class SocialButtons : MonoBehaviour
{
	bool facebookEnabled = false, twitterEnabled = false;

	Texture2D facebookButton, twitterButton;
	Rect facebookRect, twitterRect;

	string facebookLink, twitterLink;

	// Use this for initialization
	void Start()
	{
		facebookButton = Interface.GetTexture("facebookButton");
		twitterButton = Interface.GetTexture("twitterButton");

		// Both buttons sit a quarter button height above the bottom edge, 10 pixels in from the
		// left or right side.
		facebookRect = new Rect(10, Interface.FullScreen.height - Interface.defaultButtonSizeY * 1.25f, 
								Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		twitterRect = new Rect(Interface.FullScreen.width - Interface.defaultButtonSizeX - 10, 
							   Interface.FullScreen.height - Interface.defaultButtonSizeY * 1.25f, 
							   Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);

		// Order matters: SetLinks reads the arrays LoadLinks fills. If the links asset is missing,
		// the arrays stay null and both buttons stay hidden.
		LoadLinks();

		SetLinks();
	}

	string[] aliases,fb_links,tw_links;

	void LoadLinks()
	{
		TextAsset asset = Resources.Load("links") as TextAsset;
		if(asset != null)
		{
			string text = asset.text;

			string[] strings = text.Split('\n');

			// The arrays are sized by line count, so a blank line leaves null entries at its
			// index.
			aliases = new string[strings.Length];
			fb_links = new string[strings.Length];
			tw_links = new string[strings.Length];

			for(int i = 0; i < strings.Length; i++)
			{
				string line = strings[i];
				if(string.IsNullOrEmpty(line))
					continue;

				// Each line is alias;facebook;twitter, and missing fields become empty strings;
				// for example "app;fb" gives an empty Twitter link.
				string[] lines = line.Split(';');

				string alias = string.Empty;
				if(lines.Length > 0)
					alias = lines[0];

				string fb_link = string.Empty;
				if(lines.Length > 1)
					fb_link = lines[1];

				string tw_link = string.Empty;
				if(lines.Length > 2)
					tw_link = lines[2];

				aliases[i] = alias;
				fb_links[i] = fb_link;
				tw_links[i] = tw_link;
			}
		}
	}

	void SetLinks()
	{
		if(aliases != null && aliases.Length > 0)
		{
			TextAsset asset = Resources.Load("bundle") as TextAsset;
			if(asset != null)
			{
				string text = asset.text;
				string[] strings = text.Split('.');

				string asset_name = string.Empty;

				// The name is the first dot-separated part, plus the second only if a third
				// exists. So "com.game.x" gives "com.game", "game.x" gives "game", and text
				// without a dot gives an empty name.
				if(strings.Length > 1)
					asset_name += strings[0];
				if(strings.Length > 2)
					asset_name += "." + strings[1];

				for(int i = 0; i < aliases.Length; i++)
				{
					// Every matching line is applied, so a later match overrides an earlier link,
					// and an empty field leaves that button's earlier state.
					if(aliases[i] == asset_name)
					{
						if(fb_links[i] != string.Empty)
						{
							facebookEnabled = true;
							facebookLink = fb_links[i];
						}

						if(tw_links[i] != string.Empty)
						{
							twitterEnabled = true;
							twitterLink = tw_links[i];
						}
					}
				}
			}
		}
	}

	void OnGUI()
	{
		if(facebookEnabled && Interface.Button(facebookRect, facebookButton, true))
			Application.OpenURL(facebookLink);

		if(twitterEnabled && Interface.Button(twitterRect, twitterButton, true))
			Application.OpenURL(twitterLink);
	}
}
