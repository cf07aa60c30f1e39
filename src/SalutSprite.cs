/*
 * Plays a sprite animation once at a random spot in front of the main camera, tinted with a random
 * colour, then destroys its object. The spawner fills sprites and delay right after instantiating
 * it, and Update advances one frame every delay seconds.
 */
using UnityEngine;

public class SalutSprite : MonoBehaviour
{
	public Sprite[] sprites;
	public float delay;
	int currentSprite;
	float size;
	Vector2 position;
	Rect rect;
	SpriteRenderer rend;

	void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		// Parenting to the camera keeps the burst fixed on screen; the integer Random.Range(1,3)
		// gives a local depth of 1 or 2.
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector3(Random.Range(-0.5f, 0.5f),
											  Random.Range(-0.5f, 0.5f),
											  Random.Range(1,3));
		rend.color = GetRandomColor();
	}

	float lastChangeTime;

	void Update()
	{
		if(currentSprite >= sprites.Length)
		{
			rend.sprite = null;
			Destroy(gameObject);
		}
		else
		{
			rend.sprite = sprites[currentSprite];
			// Uses real time, not scaled time, so the frames advance whatever Time.timeScale is
			// set to.
			if(lastChangeTime + delay < Time.realtimeSinceStartup)
			{
				currentSprite++;
				lastChangeTime = Time.realtimeSinceStartup;
			}
		}
	}

	private Color GetRandomColor()
	{
		Color[] colors = new Color[] { Color.blue, Color.cyan, 
									   Color.green, Color.magenta, 
									   Color.red, Color.yellow,
									   Color.white };

		// The integer Random.Range excludes its upper bound, so each of the seven colours can be
		// picked.
		return colors[Random.Range(0,colors.Length)];
	}

}
