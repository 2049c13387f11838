/*
 * Between-round screen. On opening it hides the end-round button, shows the first of two panels
 * and reveals the button 1.5 seconds later. It also picks a winner portrait and comment by
 * comparing enemy and player health. The comment is read from a per-round array at
 * DataManager.roundNumber, so each array needs an entry for every round number reached. Closing
 * resets both score texts to 0. The jabs button swaps to the second panel, and the play buttons
 * switch to Gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostRoundMenu : Menu
{
    [Header("Texts")]
    public Text currentScore;
    public Text highScore;

    [Header("Panels")]
	public GameObject[] roundEndPanels;
    public GameObject btnEndRound;

    [Header("Win Condition")]
    public Sprite[] imgActors;
    public Image imgWinner;
    public Text txtWinComment;

    public PlayerNeo ctrPlayer;
    public EnemyNeo ctrEnemy;

	public override void Open()
	{
		base.Open();
        btnEndRound.SetActive(false);
		roundEndPanels[0].SetActive(true);
		roundEndPanels[1].SetActive(false);
		StartCoroutine(ActivateBtn(1.5f, btnEndRound));

        // The player wins ties: equal health takes the else branch and shows imgActors[1] with the
        // player-side comment.
        if(ctrEnemy.health > ctrPlayer.health)
        {
            imgWinner.sprite = imgActors[0];
            txtWinComment.text = DataManager.Instance.strTrumpComment[DataManager.roundNumber];
            
        }
        else
        {
            imgWinner.sprite = imgActors[1];
            txtWinComment.text = DataManager.Instance.strBidenComments[DataManager.roundNumber];
        }
	}

	public override void Close()
	{
		base.Close();
		currentScore.text = "0";
		highScore.text = "0";
	}

	public void OnActive_Home()
	{
		GameManager.Instance.SwitchGameState(StateID.LoadUp);
	}

	public void OnActive_PlayAgain()
	{
		GUIManager.Instance.OnActive_Button();
		GameManager.Instance.SwitchGameState(StateID.Gameplay);
	}

	public void OnActive_ShareScore()
	{
		SocialMediaManager.Instance.ShareScore();
	}
	
	public void OnActive_PostScreenshot()
	{
		SocialMediaManager.Instance.ShareScreenshot();
	}

	IEnumerator ActivateBtn(float delay, GameObject obj)
	{
		// WaitForSeconds counts scaled time, so the button stays hidden while timeScale is 0.
		yield return new WaitForSeconds(delay);
		obj.SetActive(true);
	}

	public void OnActive_OnClosePanelJabs()
	{
		GUIManager.Instance.OnActive_Button();
		roundEndPanels[0].SetActive(false);
		roundEndPanels[1].SetActive(true);
	}

	public void OnActive_BeginRound()
	{
		GUIManager.Instance.OnActive_Button();
		GameManager.Instance.SwitchGameState(StateID.Gameplay);
	}
}
