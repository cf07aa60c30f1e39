using UnityEngine;


public class HorseButtScript : MonoBehaviour
{
	
	/// <summary>
	/// Each method loads a scene by name, and that name must be a scene included in the build.
	/// </summary>
	void Eat()
	{
		Application.LoadLevel("eat");
		
		
	}
	void Play()
	{
		Application.LoadLevel("play");
		
	}
	void Wallk()
	{
		Application.LoadLevel("walk");
		
	}
	void Sleep()
	{
		Application.LoadLevel("sleep");
	}
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
