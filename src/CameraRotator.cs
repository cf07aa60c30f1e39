/*
 * Plays a one-shot wobble of this transform around its local z axis. Rotate starts it. Update then
 * steps through the modes: mode 1 tilts one way until it passes Angle, mode 2 tilts back past
 * Angle on the other side, and mode 3 turns toward zero. Mode 4 then disables the script until
 * Rotate is called again.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour
{
	public float Speed = 0.5f;
	public float Angle = 2.0f;
	public float Treshold = 1.0f;

	void Start ()
	{
	}

	bool enable = false;
	int mode = 0;
	// Update is called once per frame
	void Update ()
	{
	    if(!enable)
	        return;

		Vector3 axis = new Vector3(0,0,1);

		if(mode == 1)
		{
			transform.Rotate(axis, -Speed * Time.deltaTime);
			// eulerAngles.z reads in 0–360, so a small negative tilt shows up near 360; with Angle
			// 2, the mode changes once z drops below 358.
			if(transform.rotation.eulerAngles.z < 360-Angle)
			{
				mode = 2;
			}
		}
		else if(mode == 2)
		{
			transform.Rotate(axis, Speed * Time.deltaTime);
			// The under-180 check separates real positive tilt from wrapped values near 360, which
			// mode 2 passes through on its way up.
			if(transform.rotation.eulerAngles.z < 180)
			{
				if(transform.rotation.eulerAngles.z > Angle)
				{
					mode = 3;
				}
			}
		}
		else if(mode == 3)
		{
			if(transform.rotation.eulerAngles.z > 0)
			{
				if(transform.rotation.eulerAngles.z < 180)
				{
					transform.Rotate(axis, -Speed * Time.deltaTime);
				}
				else mode = 4;
			}
			else
			mode = 4;
		}
		else if(mode == 4)
		{
			enable = false;
		}
	}

	public void Rotate()
	{
		enable = true;
		mode = 1;
		Handheld.Vibrate();
	}
}
