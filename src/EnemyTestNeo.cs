using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// EnemyTestNeo
/// </summary>
public class EnemyTestNeo : MonoBehaviour
{
    /// <summary>
    /// Test driver: every counter seconds it enables the body collider for 0.1 s.
    /// </summary>
    public float counter;
    public float runningCounter;
    public BoxCollider2D bodyCollider;

    // Start is called before the first frame update
    void Start()
    {
        runningCounter = counter;
        bodyCollider = this.gameObject.GetComponent<BoxCollider2D>();
        bodyCollider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        runningCounter -= Time.deltaTime;

        if (runningCounter <= 0)
        {
            bodyCollider.enabled = true;
            // Reset before the coroutine starts, so the next pulse is a full counter away. A
            // counter of zero or less pulses every frame.
            runningCounter = counter;
            StartCoroutine(DisableBody());
        }
    }

    IEnumerator DisableBody()
    {
        yield return new WaitForSeconds(0.1f);
        bodyCollider.enabled = false;
    }
}
