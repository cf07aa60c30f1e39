using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	// The target we are following
	public Transform Target;
	// The distance in the x-z plane to the target
	public float Distance = 10.0f;
	// the height we want the camera to be above the target
	public float Height = 5.0f;
	public float HeightDamping = 2.0f;
	public float RotationDamping = 3.0f;


	void Start() {}

	void LateUpdate()
	{
		if ( Target == null )
		{
			return;
		}

				// Calculate the current rotation angles
		var wantedRotationAngle = Target.eulerAngles.y;
		var wantedHeight = Target.position.y + Height;
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime );
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, HeightDamping * Time.deltaTime );
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position += (Target.position - transform.position);
		transform.position -= currentRotation * Vector3.forward * Distance;
		// Set the height of the camera
		transform.position += new Vector3( 0, (currentHeight - transform.position.y), 0 );
		// Always look at the target
		transform.LookAt (Target );
	}
}
