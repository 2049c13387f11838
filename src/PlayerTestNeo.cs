/*
 * Debug test that enables the object's box collider only while A is held and logs the name of each
 * object that enters its trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTestNeo : MonoBehaviour
{
    public BoxCollider2D bodyCollider;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector assignment with this object's own BoxCollider2D, then disables it
        // until A is pressed.
        bodyCollider = this.gameObject.GetComponent<BoxCollider2D>();
        bodyCollider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            bodyCollider.enabled = false;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            bodyCollider.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("COL: " + collision.gameObject.name);
    }

    IEnumerator DisableBody()
    {
        yield return new WaitForSeconds(0.1f);
        bodyCollider.enabled = false;
    }
}
