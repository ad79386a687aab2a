/*
 * Spawns maxCars random car prefabs once at Start, in a line at x 0 and y -1, each further along
 * z.
 */
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
	public GameObject[] carPrefabs;
	public int maxCars = 10;
	public float minGap = 30.0F;
	public float maxGap = 70.0F;

	void Start()
	{
		
		var previousGap = 50f;
		
		for (int i = 0; i < maxCars; i++)
		{
			if (carPrefabs.Length > 0)
			{
				var xPos = 0f;
				var zPos =  0f;
				// Each z is a random step beyond the previous one; with the defaults the first
				// lies between 80 and 120, and each next one 30 to 70 further.
				previousGap = zPos = Random.Range(previousGap + minGap, previousGap + maxGap);
				var spawnPosition = new Vector3(xPos, -1f, zPos);
				Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)], spawnPosition, Quaternion.identity);

			}
		}

	}

	void Update()
	{
		
	}
}
