/*
 * Base GUI screen that is shown or hidden by toggling its GameObject; ID is menuID cast to int,
 * and Initialize recentres the screen and then hides it.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	private int id;
	public MenuID menuID;
	public int ID { get { return (int)menuID; } }

	public virtual void Initialize()
	{
		transform.localPosition = Vector3.zero;
		Close();
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
}
