/*
 * Loops the Hores_Eat animation on this object from its first frame.
 */
using UnityEngine;


public class Eat : MonoBehaviour
{

    void Start()
    {
        animation.wrapMode = WrapMode.Loop;
        animation.Play("Hores_Eat");

    }
    void Update()
    {
    
    
    }
}
