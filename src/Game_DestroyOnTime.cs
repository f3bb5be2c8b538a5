/*
 * Counts TimeToDestroy down each frame and destroys the object once it reaches zero.
 */
using UnityEngine;

public class game_DestroyOnTime : MonoBehaviour
{
	public float TimeToDestroy = 3f;

	void Update()
	{
		TimeToDestroy -= Time.deltaTime;
		if (TimeToDestroy <= 0)
		{
			Destroy(gameObject);
		}
	}
}
