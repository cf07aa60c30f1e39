/*
 * A ParentInterface subclass whose Init sizes a centred rect a third of the screen, which OnGUI
 * fills with a text-styled button.
 */
using UnityEngine;

public class InterfaceChildExample: ParentInterface
{
    private Rect myRect;

    public override void Init()
    {
        myRect = new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.height / 3);
    }

    public void OnGUI()
    {
        GUI.Button(myRect, "TEST", Interface.TextStyle);
    }
}
