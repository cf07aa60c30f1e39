/*
 * Destroys its object once the summed frame time exceeds LifeTime, so a LifeTime of zero still
 * lasts until the second Update.
 */
using UnityEngine;


public class LifetimeDestroyer : MonoBehaviour
{
    public float LifeTime;

    private float timer;

    void Start()
    {


    }

    void Update()
    {
        if (timer > LifeTime)
        {
            Destroy(gameObject);
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
