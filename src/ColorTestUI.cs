/*
 * Applies the color set in the inspector to the shared ColorTest once, on Awake.
 */
using UnityEngine;

public class ColorTestUI : MonoBehaviour
{
	public Color colors;

	private void Awake()
	{
		ColorChanger(colors);
	}

	public void ColorChanger(Color color)
	{
		ColorTest.Instance.ChangeColor(color);
	}
}
