/*
 * Keeps a static reference to the scene's camera. It offers a coroutine that shakes the camera
 * sideways and a Reset that moves it to the world origin. Reset runs whenever GameManager
 * broadcasts a switch to Gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : Singleton<CameraController>
{
    float verticalPosition;
    public GameObject targetObj;
    public float targetOffset;


    bool isFollowing;
    public static GameObject mainCam;

    Transform target;
    Vector3 offsetPosition;


    public override void Awake()
    {
        base.Awake();
        // FindObjectOfType returns one active Camera, or null when there is none, in which case
        // reading gameObject throws. mainCam is static, so every caller shares it.
        mainCam = FindObjectOfType<Camera>().gameObject;
    }

    void Start()
    {
        // OnGameStateSwitched is static, so the subscription is made through the type, and only
        // when a GameManager exists at Start.
        if(GameManager.Instance!= null)
        {
            GameManager.OnGameStateSwitched += Handle_OnGameStateChanged;
        }
    }

    void LateUpdate()
    {

    }

    /// <summary>
    /// The camera jitters once per frame until duration seconds have passed. Each frame it takes an
    /// x offset in the range ±0.2 × magnitude, so a magnitude of 2 moves it by up to ±0.4 units; y
    /// and z stay fixed.
    /// </summary>
    public IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 originalPos = mainCam.transform.localPosition;

        float elapsed = 0f;

        while (elapsed < duration)
        {
            float x = UnityEngine.Random.Range(-0.2f,0.2f) * magnitude;
            // x is added to the start position, so the camera jitters around where it was.
            mainCam.transform.localPosition = new Vector3(originalPos.x + x, originalPos.y, originalPos.z);


            elapsed += Time.deltaTime;

            yield return null;
        }

        // The saved local position is restored even if something else moved the camera during the
        // shake.
        mainCam.transform.localPosition = originalPos;
    }

    public void Follow(Transform _target, bool isFollow)
    {
    }

    public void Reset()
    {
        // This sets the world position, whereas Shake works in local position; a shake running at
        // this moment restores its own saved position when it finishes.
        mainCam.transform.position = Vector3.zero;
    }


    void Handle_OnGameStateChanged(StateID state)
    {
        if(state == StateID.Gameplay)
        {
            Reset();
        }
    }
    public override void OnDisable()
    {
        // This mirrors the subscription made in Start.
        if (GameManager.Instance != null)
        {
            GameManager.OnGameStateSwitched -= Handle_OnGameStateChanged;
        }
    }
}
