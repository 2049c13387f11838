/*
 * Holds the player's 2D rigidbody and collider and switches physics simulation on or off. It
 * reacts to trigger contacts: a Hurdle marks the player dead, and a ScoreBox scores one point and
 * is hidden.
 */
using UnityEngine;

public class PlayerPhysics : MonoBehaviour
{
    public Rigidbody2D rBody;
    public Collider2D collisionBox;
    
    public void Awake()
    {
       rBody = GetComponent<Rigidbody2D>();
       collisionBox = GetComponent<Collider2D>();
    }

    public void ActivatePhysics(bool isActive)
    {
        if (isActive)
        {
            rBody.simulated = true;
            return;
        }

        rBody.simulated = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Hurdle"))
        {
            PlayerController.Instance.IsPlayerDead(true);
            GetComponent<Collider2D>().isTrigger = false;
        }

        if(col.gameObject.CompareTag("ScoreBox"))
        {
            PlayerController.Instance.Scored(1);
            // Hiding the box stops it from scoring again on a later contact.
            col.gameObject.SetActive(false);
        }
    }
}
