/*
 * On start, plays the Horse_Game_with_Horse animation and the heidh clip.
 */
using UnityEngine;


public class Play : MonoBehaviour
{
	public AudioClip heidh;
	
void Start()
{
		animation.Play("Horse_Game_with_Horse");
		audio.PlayOneShot(heidh);
		
}
	void Update()
	{
	
	
	}
}
