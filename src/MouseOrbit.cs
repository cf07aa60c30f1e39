/*
 * Orbits the camera around target, driven by one-finger drags, two-finger pinches, the scroll
 * wheel and, when WorkOnPC is set, left-mouse drags, all only while UserInterface is in Game mode.
 * Input accumulates into yaw x, pitch y and distance. Each frame the pitch is clamped, a point
 * distance behind the target along the rotation is computed, and the camera eases toward it while
 * its rotation is set at once.
 */
using UnityEngine;


public class MouseOrbit : MonoBehaviour
{
    public bool WorkOnPC;

    public Transform target;
    public float distance = 4.0f;
    public int cameraSpeed = 1;
    public float xSpeed = 40.0f;
    public float ySpeed = 20.0f;
    public float pinchSpeed = 20.0f;

    public int yMinLimit = 10;
    public int yMaxLimit = 80;

    public float minDistance = 2f;
    public float maxDistance = 4f;


    float lastDist = 0;
    float curDist = 0;

    float x = 0.0f;
    float y = 0.0f;

    Touch touch;
    // Use this for initialization
    void Start()
    {
        // Starts from the current orientation, with Euler y as yaw and x as pitch, so the camera
        // keeps its starting heading.
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Make the rigid body not change rotation
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
    }

    void Update()
    {
        if (target && camera)
        {
            if (UserInterface.Instance != null && UserInterface.Instance.Mode == InterfaceMode.Game)
            {
                // Scroll scales with the current distance, so a 0.1 wheel step at distance 4 adds
                // 0.4 before the clamp to minDistance..maxDistance.
                distance += Input.GetAxis("Mouse ScrollWheel") * distance;
                distance = Mathf.Clamp(distance, minDistance, maxDistance);
            }

            if (UserInterface.Instance != null && UserInterface.Instance.Mode == InterfaceMode.Game && Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    touch = Input.GetTouch(0);

                    // A 10-pixel drag with xSpeed 40 turns 8 degrees, and vertical drag is
                    // subtracted, so dragging up lowers the pitch angle.
                    x += touch.deltaPosition.x * xSpeed * 0.02f;
                    y -= touch.deltaPosition.y * ySpeed * 0.02f;
                }
            }



            if (UserInterface.Instance != null && UserInterface.Instance.Mode == InterfaceMode.Game && Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Touch a = Input.GetTouch(0);
                    Touch b = Input.GetTouch(1);

                    // The zoom direction comes from whether the finger gap grew since the last
                    // moved frame, and the amount comes from how far apart the two finger deltas
                    // are. lastDist is 0 again once a pinch ends, so each pinch starts as spreading.
                    curDist = Vector2.Distance(a.position, b.position);
                    if (curDist > lastDist)
                        distance += Vector2.Distance(a.deltaPosition, b.deltaPosition) * pinchSpeed / 10;
                    else
                        distance -= Vector2.Distance(a.deltaPosition, b.deltaPosition) * pinchSpeed / 10;

                    lastDist = curDist;
                    distance = Mathf.Clamp(distance, minDistance, maxDistance);
                }
            }
            else
                lastDist = 0;
            
			// Mouse drags use the same scale as touch, so one axis unit with xSpeed 40 turns 0.8
			// degrees.
			if (WorkOnPC && UserInterface.Instance != null && Input.GetMouseButton(0) && UserInterface.Instance.Mode == InterfaceMode.Game)
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            }

            // Yaw is never clamped and can grow without bound, while pitch stays between yMinLimit
            // and yMaxLimit, 10 to 80 degrees by default.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);

            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            // Rotating (0,0,-distance) puts the camera behind the target along the same rotation
            // it is given, so it looks straight at the target.
            Vector3 position = rotation * negDistance + target.position;

            // Each frame moves cameraSpeed * deltaTime of the remaining gap, about a sixtieth at
            // speed 1 and 60 fps, and a factor of 1 or more snaps to the goal.
            transform.position = Vector3.Lerp(transform.position, position, cameraSpeed * Time.deltaTime);


            transform.rotation = rotation;
        }
    }

    /// <summary>
    /// Wraps once by 360 only beyond ±360 and then clamps, so with limits 10..80 an angle of 370
    /// becomes 10 and -5 also becomes 10.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f) angle += 360f;
        if (angle > 360f) angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
