/*
 * Quits the application when Escape is pressed, and relays tap regions from callers to whatever
 * subscribes to OnTap.
 */
using UnityEngine;

public class InputManager : Singleton<InputManager>
{
    public System.Action<TapRegion> OnTap;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void BroadCastEvent(TapRegion tapRegion)
    {
        if(OnTap!= null)
        {
            OnTap(tapRegion);
        }
    }
}
