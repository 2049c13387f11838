/*
 * Creates number×2 copies of the obstacle prefab at start. Each left-mouse press moves the first
 * two copies to a random x within ±maxHorizontalLimit, at heights 2 above and 2 below
 * maxVerticalLimit.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public Vector3 force;
	private Rigidbody2D rbody;
	public int number;
	public GameObject obstacle;
	public GameObject[] obstacles; 
	public float maxVerticalLimit;
	public float maxHorizontalLimit;

	void Start()
	{
		obstacles = new GameObject[number * 2];

		for (int i = 0; i < obstacles.Length; i++)
		{
			obstacles[i] = Instantiate(obstacle);
		}
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Mouse thingy");
			// This needs number to be at least 1. With number 3 there are six copies, but only
			// indices 0 and 1 ever move.
			PositionObstacle(maxVerticalLimit + 2, obstacles[0]);
			PositionObstacle(maxVerticalLimit - 2, obstacles[1]);
		}
	}

	private void PositionObstacle(float position, GameObject obj)
	{
		float xPos = Random.Range(-maxHorizontalLimit, maxHorizontalLimit);
		obj.transform.position = new Vector3(xPos, position, obj.transform.position.z);
	}
}
