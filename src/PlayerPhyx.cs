/*
 * Player body trigger relay. It turns trigger contacts into Delegate_OnCollision calls with the
 * other object's tag, which PlayerIdle listens to. Contacts are dropped while the player is
 * dodging or has been moved away from its starting position.
 */
using UnityEngine;

public class PlayerPhyx : MonoBehaviour
{
    public delegate void DelegateOnCollision(string tag);
    /// <summary>
    /// Parent Object
    /// </summary>
    public PlayerNeo playerController;
    public DelegateOnCollision Delegate_OnCollision;

    /// <summary>
    /// When Player Hit Box Collide with Enemy Body
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        // The check is by name, matching the text PlayerNeo.Initialize gives the dodge state.
        // currentState must already be set when any trigger fires.
        if (playerController.currentState.stateName == PlayerState.Dodge.ToString())
        {
            Debug.Log("NO COLLISION: DODGE");
            return;
        }

        var gameObj = collision.gameObject;

        // Unity's Vector3 == compares approximately. Any real dodge offset, such as a one-unit
        // shift, still counts as moved, so the hit is ignored.
        if (gameObj.tag == "Enemy" && playerController.transform.position == playerController.initialPos)
        {
            if (gameObj.tag == "Enemy" && Delegate_OnCollision != null)
            {
                Delegate_OnCollision(gameObj.tag);
            }
        }
    }
}
