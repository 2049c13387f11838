using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite-swapping enemy. It attacks on a countdown and, when hit, either blocks or shows damage
/// before returning to idle.
/// </summary>
public class EnemyBehavior : MonoBehaviour
{
    /// <summary>
    /// Sprite Controller
    /// </summary>
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Idle Sprite
    /// </summary>
    private Sprite idleSprite;
    /// <summary>
    /// Damage Sprite
    /// </summary>
    [SerializeField]
    public Sprite damageSprite;
    /// <summary>
    /// Punch Init Sprite
    /// </summary>
    [SerializeField]
    public Sprite atkInitSprite;
    /// <summary>
    /// Punch Land Sprite
    /// </summary>
    [SerializeField]
    public Sprite atkLandSprite;
    /// <summary>
    /// Block Sprite
    /// </summary>
    [SerializeField]
    public Sprite blockSprite;
    /// <summary>
    /// Attack Delay in Seconds
    /// </summary>
    public float attackDelay = 5;
    private bool isDead;

    private bool isAttacking;
    private bool canTakeDamage = true;
    public GameObject hitBox;

    private void Awake()
    {
        hitBox.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Expects the SpriteRenderer on the first child; its starting sprite becomes the idle
        // sprite.
        spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        idleSprite = spriteRenderer.sprite;
    }

    // Update is called once per frame
    void Update()
    {
        attackDelay -= Time.deltaTime;

        // attackDelay stays negative until Attack finishes, so isAttacking keeps a second Attack
        // from starting meanwhile.
        if (attackDelay < 0 && !isAttacking)
        {
            StartCoroutine(Attack());
        }
    }


    /// <summary>
    /// Switch to damage image or block image.
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!canTakeDamage)
        {
            return;
        }

        // A block leaves canTakeDamage true, so hits during the block are still processed. A
        // damage hit shuts out further hits for 0.5 s.
        if (Block())
        {
            spriteRenderer.sprite = blockSprite;
        }
        else
        {
            spriteRenderer.sprite = damageSprite;
            canTakeDamage = false;
        }

        Debug.Log(collision.gameObject.name);
        StartCoroutine(BackToIdle(0.5f));
    }

    private bool Block()
    {
        // Range(0, 10) gives 0 to 9. Values 4 to 9 block, so six in ten hits are blocked.
        if (Random.Range(0, 10) > 3)
        {
            return true;
        }

        return false;
    }

    IEnumerator Attack()
    {   
        isAttacking = true;
        Debug.Log("Attacking: ");
        spriteRenderer.sprite = atkInitSprite;
        // Wind-up lasts 0.5 s, then the hit box is live for 0.2 s.
        yield return new WaitForSeconds(0.5f);
        spriteRenderer.sprite = atkLandSprite;
        hitBox.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        hitBox.SetActive(false);
        spriteRenderer.sprite = idleSprite;
        // The next attack comes 2 to 8 seconds later.
        attackDelay = Random.Range(2f, 8f);
        isAttacking = false;
    }

    IEnumerator BackToIdle(float delay)
    {
        yield return new WaitForSeconds(delay);
        spriteRenderer.sprite = idleSprite;
        canTakeDamage = true;
    }
}
