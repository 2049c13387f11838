/*
 * On receiving a broadcast, logs the sender's name, turns gravity on and pushes this rigidbody
 * with an explosion force of 200 from world point (0, 0, -1) with radius 20.
 */
using UnityEngine;

public class BroadcastTest : MonoBehaviour
{
	public void RecBroadcast(string name)
	{
		Debug.Log("Rec: " + gameObject.name + " from: " + name);
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		gameObject.GetComponent<Rigidbody>().AddExplosionForce(200, Vector3.forward * -1, 20);
	}
}
