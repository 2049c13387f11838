using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a PlayerNeo reference; the key handling that drives states is in PlayerIdle.
/// </summary>
public class PlayerControllerNeo : MonoBehaviour
{
    public PlayerNeo player;

    public void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
        }
    }
}
