/*
 * Spins this object on RotateVector at Speed degrees per second, about its own pivot or, with
 * BoundsCenterMode, about its renderer's bounds centre, which differ when the pivot is off-centre.
 */
using UnityEngine;


public class RotatorScript : MonoBehaviour

{
    public bool BoundsCenterMode;

    public float Speed = 1f;
    public Vector3 RotateVector = new Vector3(0, 1, 0);

    void Start()
    {

    }

    void Update()
    {
        if (BoundsCenterMode)
        {
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
    }
}
