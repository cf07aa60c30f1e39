/*
 * Each frame spins this object around RotatePoint on RotateVector at Speed degrees per second,
 * moving and turning it together.
 */
using UnityEngine;


public class RotateAroundScript : MonoBehaviour

{
    public Transform RotatePoint;

    public float Speed = 1f;
    public Vector3 RotateVector = new Vector3(0, 1, 0);

    void Start()
    {

    }

    void Update()
    {

        transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
    }
}
