using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a timed round. It counts down from roundTimer, then hides the controls and shows the end
/// panel, with the tap button appearing two seconds later.
/// </summary>
public class DummyManager : Singleton<DummyManager>
{
    [SerializeField]
    public GameObject mainCanvas;
    /// <summary>
    /// All objects for the game scene
    /// </summary>
    [SerializeField]
    public GameObject[] objects;
    /// <summary>
    /// Time Counter in Second
    /// </summary>
    public float roundTimer = 30;
    /// <summary>
    /// Round Number
    /// </summary>
    public int roundNumber;
    /// <summary>
    /// Running Counter
    /// </summary>
    private float runningCounter;
    /// <summary>
    /// Gameover
    /// </summary>
    private bool isRoundOver = false;
    /// <summary>
    /// Player Controls
    /// </summary>
    public GameObject hudControls;
    /// <summary>
    /// End Round Panel
    /// </summary>
    public GameObject roundEndPanel;
    /// <summary>
    /// Tap Button
    /// </summary>
    public GameObject tapButton;
    /// <summary>
    /// Enemy
    /// </summary>
    public EnemyNeo enemyController;

    void Start()
    {
        tapButton.SetActive(false);
        runningCounter = roundTimer;
        roundNumber = 1;
    }

    /// <summary>
    /// When Tap To Fight is pressed.
    /// </summary>
    public void OnActive_EnableObjects()
    {
        mainCanvas.SetActive(false);

        foreach (var item in objects)
        {
            item.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps counting below zero after the round ends; isRoundOver stops RoundOver from running
        // every frame.
        runningCounter -= Time.deltaTime;

        if (runningCounter <= 0 && !isRoundOver)
        {
            RoundOver();
        }
    }

    /// <summary>
    /// Clears isRoundOver and shows the controls again, so every round can end on its timeout.
    /// </summary>
    public void RoundStart()
    {
        isRoundOver = false;
        hudControls.SetActive(true);
        tapButton.SetActive(false);
        roundEndPanel.SetActive(false);
        runningCounter = roundTimer;
    }

    public void RoundOver()
    {
        Debug.Log("OVER");
        hudControls.SetActive(false);
        isRoundOver = true;
        StartCoroutine(RoundEndPanel());
        // The panel shows at once; only the tap button waits for the coroutine.
        roundEndPanel.SetActive(true);
    }

    IEnumerator RoundEndPanel()
    {
        yield return new WaitForSeconds(2f);
        tapButton.SetActive(true);
    }

    public void OnActive_NextRound()
    {
        roundNumber++;
        RoundStart();
    }

}
