/*
 * Draws a steering wheel texture that touch drags turn, publishing the result through the static
 * Angle. Update adds each touch's movement inside the wheel rect, with a sign that depends on the
 * half of the wheel it falls in. With no finger down, it eases Angle back toward 0. OnGUI draws
 * the texture rotated by Angle about the rect centre.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public static Vector2 Direction;
	static float _angle = 0;
	public static float Angle {
		get
		{
			return _angle;
		}
		set
		{
			// Values at or beyond two full turns either way (±720) are ignored, and the previous
			// angle is kept.
			if(value < (360*2f) && value > -(360*2f))
				_angle = value;
		}
	}

	public Rect position;
	public Texture2D texture;

	// Use this for initialization
	void Start () 
	{
		// The wheel is three buttons square, centred horizontally, and its bottom edge sits a
		// quarter button height above the banner.
		position = new Rect(Screen.width/2 - Interface.defaultButtonSizeX*1.5f, 
		                    Screen.height - Interface.bannerSizeY - Interface.defaultButtonSizeY * 3 - Interface.defaultButtonSizeY / 4, 
		                    Interface.defaultButtonSizeX * 3, Interface.defaultButtonSizeY * 3);
		Input.multiTouchEnabled = true;
	}

	// Update is called once per frame
	void Update () 
	{ 
		if(Input.touches.Length > 0)
		{
			foreach(Touch touch in Input.touches)
				if(touch.position.x > position.x && touch.position.x < position.x + position.width)
					if(touch.position.y > Screen.height - position.y - position.height && touch.position.y < Screen.height - position.y)
					{
						if(touch.deltaPosition != Vector2.zero)
						{
							// The upper half adds horizontal drag and the lower half subtracts it;
							// the left half adds vertical drag and the right half subtracts it. So
							// moving around the rim keeps turning the wheel the same way.
							if(touch.position.y > Screen.height - position.y - position.height/2)
							{
								Angle += touch.deltaPosition.x;
							}
							else
							{
								Angle -= touch.deltaPosition.x;
							}
							
							if(touch.position.x < position.x + position.width/2)
							{
								Angle += touch.deltaPosition.y;
							}
							else
							{
								Angle -= touch.deltaPosition.y;
							}
						}
					}
		}
		else
		{
			// Lerp by smoothDeltaTime removes that fraction each frame, about 1/60 of the angle at
			// 60 fps.
			Angle = Mathf.Lerp(Angle, 0, Time.smoothDeltaTime);
		}

		Direction = new Vector2();
	}

	void OnGUI()
	{
		Matrix4x4 temp = GUI.matrix; 
		GUIUtility.RotateAroundPivot(Angle, position.center); 
		GUI.DrawTexture(position, texture);
		GUI.matrix = temp; 
	}
}
