using UnityEngine;

public class PlayerMovements : MonoBehaviour
{
    int x = 0, y = 0;
    Vector2 movementVector;

    public float horizontalSpeed;
    public float verticalSpeed;

    /// <summary>
    /// Adds or removes the tap handler. Without an InputManager it only logs.
    /// </summary>
    public void ListenInput(bool isListening)
    {
        if (InputManager.Instance == null)
        {
            Debug.Log("<color=red>Input Manager missing: Player can't listen input</color>");
            return;
        }

        if (isListening)
        {
            InputManager.Instance.OnTap += Handle_OnInput;
            return;
        }
        
        InputManager.Instance.OnTap -= Handle_OnInput;
    }

    public void Handle_OnInput(TapRegion region)
    {
        movementVector = Vector2.zero;
        
        // x keeps its previous value, so a tap outside Left and Right reuses the last direction.
        // Before the first such tap it is 0, which is straight up.
        if (region == TapRegion.Left) x =  -1;
        if (region == TapRegion.Right) x =  1;
        
        movementVector = new Vector3(x * horizontalSpeed, verticalSpeed);
        // Velocity is cleared first, so each tap replaces the current motion instead of adding to
        // it. The fixed step, not the frame's duration, scales the push, so any frame rate gives
        // the same push.
        PlayerController.Instance.playerPhysics.rBody.velocity = Vector2.zero;
        PlayerController.Instance.playerPhysics.rBody.AddForce(movementVector * Time.fixedDeltaTime);
    }

    private void OnDisable()
    {
        if (InputManager.Instance != null)
        {
            InputManager.Instance.OnTap -= Handle_OnInput;
        }
    }
}
