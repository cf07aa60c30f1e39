/*
 * Loops the Horse_Walk_Circle animation on this object from its first frame.
 */
using UnityEngine;


public class HorseCaracter : MonoBehaviour {
	
	void Start () {
		
		animation.wrapMode = WrapMode.Loop;
		animation.Play("Horse_Walk_Circle");
	}
	void Update () {
		
		
	
	}
}
