/*
 * Tints the material of the sprite renderer on the single shared ColorTest object.
 */
using UnityEngine;

public class ColorTest : Singleton<ColorTest>
{
	public void ChangeColor(Color color)
	{
		gameObject.GetComponent<SpriteRenderer>().material.color = color;
	}
}
