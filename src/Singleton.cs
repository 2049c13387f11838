using UnityEngine;

public class Singleton<Template> : MonoBehaviour where Template : Component
{
	private static Template _instance;
	
	public static Template Instance
	{
		get
		{
			// The flag is static per Template type. After the registered instance is disabled
			// while enabled, Instance returns null for that type, so callers null-check.
			if (isExiting)
			{
				return null;
			}
			else
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<Template>();
					
					if (_instance == null)
					{
						GameObject gameObj = new GameObject();
						gameObj.name = typeof(Template).Name;
						_instance = gameObj.AddComponent<Template>();
					}
				}
				
				return _instance;
			}
		}
	}

	public virtual void Awake()
	{
		// Only the first instance registers and survives scene loads; a later copy is destroyed.
		if (_instance == null)
		{
			_instance = this as Template;
			DontDestroyOnLoad(gameObject);
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
	}

	private static bool isExiting = false;
	
	public virtual void OnDisable()
	{
		if (this.enabled && _instance == this)
		{
			isExiting = true;
		}
	}
}
