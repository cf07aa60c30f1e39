/*
 * Draws a label in the given style and fades its alpha by Speed per second, destroying the object
 * once the alpha reaches zero.
 */
using UnityEngine;

public class TextBlinker : MonoBehaviour
{
	public string  Text;
	public Rect    TextRect;
	public GUIStyle Style;
	public float    Speed;

	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{
		if(Style != null)
		{
			// From alpha 1 at Speed 2 the fade takes half a second; the style is changed in place,
			// so anything sharing this GUIStyle fades too.
			if(Style.normal.textColor.a > 0)
			{
				Style.normal.textColor = new Color(Style.normal.textColor.r,
				                                   Style.normal.textColor.g,
				                                   Style.normal.textColor.b,
				                                   Style.normal.textColor.a - Speed * Time.deltaTime);
			}
			else
			{
				Destroy (gameObject);
			}
		}
	}

	void OnGUI()
	{
		if(Style != null)
		{
			GUI.Label(TextRect, Text, Style);
		}
	}
}
