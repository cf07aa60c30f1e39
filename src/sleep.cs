/*
 * Loops the Horse_Sleep animation on this object from its first frame.
 */
using UnityEngine;


public class Sleep : MonoBehaviour
{
void Start()
{
		animation.wrapMode = WrapMode.Loop;
		animation.Play("Horse_Sleep");
		
}
	void Update()
	{
	
	
	}
}
