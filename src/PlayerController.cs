/*
 * Finds the object tagged Player at Start, caches its movement, physics and sound components, and
 * hides it. It then reacts to GameManager broadcasts: entering Gameplay resets and shows the
 * player, GameOver hides it, and the play flag turns input and physics on or off. IsPlayerDead
 * freezes the player, shakes the camera and, after a 1.5 s delay, switches the game to GameOver.
 * Scores are passed on to DataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerController : Singleton<PlayerController>
{
    Quaternion initialRotation;
    PlayerMovements playerMovement;
    PlayerSounds playerSounds;

    public PlayerPhysics playerPhysics;
    public static GameObject player;

    public float shakeDuration;
    public float shakeMagnitude;

    WaitForSeconds delay;

    void Start()
    {
        if(GameManager.Instance!= null)
        {
            // Both events are static and are subscribed only when a GameManager exists at Start.
            GameManager.IsGamePlaying += Handle_OnIsGamePlaying;
            GameManager.OnGameStateSwitched += Handle_OnGameStateSwitched;
        }
        // This wait object is created once and reused by the GameOver coroutine.
        delay = new WaitForSeconds(1.5f);

        player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            initialRotation = player.transform.rotation;
            InitializePlayer(player);
        }
        else
        {
            Debug.Log("<color=red>NO ACTIVE PLAYER, DISABLING PLAYER CONTROLLER</color>");
            // Deactivating the object runs OnDisable, which removes the two handlers added above.
            gameObject.SetActive(false);
        }

    }

    public void InitializePlayer(GameObject _player)
    {
        // A missing component yields null either way; the handlers below dereference these fields
        // without checking.
        playerMovement = _player.GetComponent<PlayerMovements>() ? _player.GetComponent<PlayerMovements>() : null;

        playerPhysics = _player.GetComponent<PlayerPhysics>() ? _player.GetComponent<PlayerPhysics> () : null;

        playerSounds = _player.GetComponent<PlayerSounds>() ? _player.GetComponent<PlayerSounds>() : null;

        // The player stays hidden until a switch to Gameplay shows it.
        ActivatePlayer(false);
    }

    public void ActivatePlayer(bool isActive)
    {
        // With no player found, this call does nothing.
        if(player!=null)
        {
            player.gameObject.SetActive(isActive);
            CameraController.Instance.Follow(player.transform, isActive);
        }
    }

    public void IsPlayerDead(bool isDead)
    {
        // Only the input call depends on isDead. Zeroing the velocity, disabling the collision box
        // and the delayed switch to GameOver run for either value.
        playerMovement.ListenInput(!isDead);
        playerPhysics.rBody.velocity = Vector2.zero;
        playerPhysics.collisionBox.enabled = false;

        CameraController.Instance.Follow(null, false);
        StartCoroutine(CameraController.Instance.Shake(shakeDuration,shakeMagnitude));
        // The coroutine is started by name, so that string must match the GameOver method's name.
        StartCoroutine("GameOver");
    }

    public void ResetPlayer()
    {
        // The player returns to the origin with the rotation saved in Start, and collision comes
        // back on as a trigger.
        player.transform.position = Vector2.zero;
        player.transform.rotation = initialRotation;

        playerPhysics.rBody.velocity = Vector2.zero;
        playerPhysics.collisionBox.enabled = true;
        playerPhysics.collisionBox.isTrigger = true;
    }

    public void UpdateLevel()
    {

    }

    public void Scored(int score)
    {
        DataManager.Instance.AddScore(score);
    }

    void Handle_OnIsGamePlaying(bool isPlaying)
    {
        playerMovement.ListenInput(isPlaying);
        playerPhysics.ActivatePhysics(isPlaying);
    }

    void Handle_OnGameStateSwitched(StateID gameState)
    {
        if (player == null)
        {
            Debug.Log("<color=red>NO ACTIVE PLAYER</color>");
            return;
        }

        // Gameplay resets the player before showing it, so the player never reappears at its old
        // position.
        if (gameState == StateID.Gameplay)
        {
            ResetPlayer();
            ActivatePlayer(true);
        }
        if (gameState == StateID.GameOver)
        {
            ActivatePlayer(false);
        }
    }

    IEnumerator GameOver()
    {
        yield return delay;
        GameManager.Instance.SwitchGameState(StateID.GameOver);
    }

    public override void OnDisable()
    {
        if (GameManager.Instance != null)
        {
            GameManager.IsGamePlaying -= Handle_OnIsGamePlaying;
            GameManager.OnGameStateSwitched -= Handle_OnGameStateSwitched;
        }
    }
}
