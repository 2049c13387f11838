/*
 * Shakes this transform by moving its local position randomly around a rest position: once at
 * start, and again on each left-mouse release. Each frame of a shake offsets x and y by up to the
 * mag field. The shake lasts the dur field in seconds, then the transform snaps back.
 */
using System.Collections;
using UnityEngine;

public class CamShake : MonoBehaviour
{
	public float dur;
	public float mag;
	Vector3 originalPos;

	void Start()
	{
		// The rest position, taken once, so a shake started during another still returns here.
		originalPos = transform.localPosition;
		StartCoroutine(Shake(2f, 2f));
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			StartCoroutine(Shake(2f, 2f));
		}
	}

	public IEnumerator Shake(float duration, float magnitude)
	{
		float elapsed = 0f;

		while(elapsed < dur)
		{
			float x = Random.Range(-1f, 1f) * mag;
			float y = Random.Range(-1f, 1f) * mag;

			transform.localPosition = new Vector3(originalPos.x + x, originalPos.y + y, originalPos.z);

			// Elapsed grows by scaled frame time, so a timeScale of 0 keeps the shake running.
			elapsed += Time.deltaTime;
			yield return null;
		}

		transform.localPosition = originalPos;
	}
}
