/*
 * Shows a score as GUIText that drifts upward and removes itself after Lifetime seconds. A child
 * copy is given the same score in Start.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ScoresTextScript : MonoBehaviour
{

	public float Speed;
	public float Lifetime;
	public int Scores;
	float currentLifetime;

	// Use this for initialization
	void Start ()
	{
		if(transform.childCount > 0)
		{
			ScoresTextScript scr = transform.GetChild(0).GetComponent<ScoresTextScript>();
			scr.Scores = Scores;
		}
		currentLifetime = 0f;
		string text = string.Empty;
		// A plus sign is added only for positive values, so 5 shows "+5", 0 shows "0" and -3 shows
		// "-3".
		if(Scores > 0)
			text += "+";
		text += Scores.ToString();
		GetComponent<GUIText>().text = text;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only the object that has a child moves and expires; the child moves with it and is
		// destroyed along with it.
		if(transform.childCount > 0)
		{
			if(currentLifetime > Lifetime)
			{
				Destroy (this);
				Destroy (gameObject);
			}
			else
			{
				currentLifetime += Time.deltaTime;
				transform.position += new Vector3(0, Speed * Time.deltaTime, 0);
			}
		}
	}
}
