/*
 * Keyboard-driven test player that swaps sprites. A and D jump it briefly to x = -1 or 1 before it
 * snaps back, and W shows a punch sprite with the hit box on. Any trigger contact shows a damage
 * sprite instead. Input is blocked while it attacks or is hurt, and coroutines later restore the
 * idle sprite, hit box, position and input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTest : MonoBehaviour
{

    public Sprite punchSprite;
    public Sprite takeDamageSprite;

    private Sprite idleSprite;
    private SpriteRenderer rndr;
    private GameObject attackHitBox;

    private Vector3 initialPos;

    bool TakeInput = true;

    private void Awake() {
        initialPos = this.transform.localPosition;
        rndr = GetComponent<SpriteRenderer>();
        idleSprite = rndr.sprite;
        // The first child is used as the attack hit box and starts hidden.
        attackHitBox = transform.GetChild(0).gameObject;
        attackHitBox.SetActive(false);
    }

    void Update()
    {
        if (!TakeInput)
            return;

        if (Input.GetKeyDown(KeyCode.A))
        {
            Move(-1f);
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            // Releasing the key moves the player to initialPos.x, and that Move call starts
            // another SnapBack as well.
            Move(initialPos.x);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            Move(1f);
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            Move(initialPos.x);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            Attack();
        }
    }

    public void Move(float direction)
    {
        // direction is used as an absolute local x, not an offset, while y and z keep their start
        // values. Each call starts a 0.25 s SnapBack, so a held A key shows x = -1 for only 0.25
        // s.
        this.transform.localPosition = new Vector3(direction, initialPos.y, initialPos.z);
        StartCoroutine(SnapBack());
    }

    public void Attack()
    {
        rndr.sprite = punchSprite;
        attackHitBox.SetActive(true);
        StartCoroutine(ToIdleAfterAttack());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        TakeInput = false;
        rndr.sprite = takeDamageSprite;
        // Cancels pending SnapBack and ToIdleAfterAttack, so their hit box and position are
        // restored here; ToIdle restores the sprite and input.
        StopAllCoroutines();
        attackHitBox.SetActive(false);
        this.transform.localPosition = initialPos;
        StartCoroutine(ToIdle());
    }

    IEnumerator SnapBack()
    {
        yield return new WaitForSeconds(0.25f);
        this.transform.localPosition = initialPos;
    }

    IEnumerator ToIdle()
    {
        // The hurt pose lasts 0.4 s before input is accepted again.
        yield return new WaitForSeconds(0.4f);
        rndr.sprite = idleSprite;

        TakeInput = true;
    }

    IEnumerator ToIdleAfterAttack()
    {
        // Input stays blocked for 0.2 s, so W cannot restart the attack until the hit box is
        // hidden again.
        TakeInput = false;
        yield return new WaitForSeconds(0.2f);
        rndr.sprite = idleSprite;
        attackHitBox.SetActive(false);
        TakeInput = true;

    }
}
