/*
 * Copies this object's GUIText string and font size onto its first child and colours that child
 * black, once at start.
 */
using UnityEngine;

public class BackTextMaker : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		transform.GetChild(0).guiText.text = guiText.text;
		transform.GetChild(0).guiText.fontSize = guiText.fontSize;
		transform.GetChild(0).guiText.color = Color.black;
	}
	
	void Update ()
	{

	}
}
