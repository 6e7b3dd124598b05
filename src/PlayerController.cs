/*
 * Drives the player: the Horizontal and Vertical axes push the body with forces, and a Fire1 press
 * spawns a player attack 1.5 units toward the facing side. Its cooldown comes from the Attacks
 * level. Monster attacks lower its HP; at zero or below it asks the GameManager to go home, which
 * refills HP through ResetHP. CharacteristicsManager writes strength and maxHP and also calls
 * ResetHP.
 */
using UnityEngine;
using UnityEngine.Events;
public class PlayerController : MonoBehaviour
{
    public float speed;
    public int cooldown;
    public int maxHP;
    public int strength;

    private Rigidbody2D rb2d;

    private Characteristics stats;

    private int currentCooldown;
    private int HP;
    private bool firePressed;

    // (0 = down, 1 = right, 2 = up, 3 = left)
    private int orientation;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        stats = GetComponent<Characteristics>();
        HP = maxHP;
    }

    /// <summary>
    /// Maps level -4..4 to 240 down to 60 steps, 30 per level below zero and 15 per level above;
    /// any other value gives 120.
    /// </summary>
    public int GetCooldownValue(int attackSpeed)
    {
        int tmp = 0;
        switch(attackSpeed)
        {
            case -4:
                tmp = 120;
                break;
            case -3:
                tmp = 90;
                break;
            case -2:
                tmp = 60;
                break;
            case -1:
                tmp = 30;
                break;
            case 0:
                tmp = 0;
                break;
            case 1:
                tmp = -15;
                break;
            case 2:
                tmp = -30;
                break;
            case 3:
                tmp = -45;
                break;
            case 4:
                tmp = -60;
                break;
        }

        return 120+tmp;
    }

    // A press shows for one frame only, which may run no fixed step, so it is kept for the next one.
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
            firePressed = true;
    }

    void FixedUpdate()
    {
        MovePlayer();

        // A cooldown of N allows the next attack N + 1 steps after the last one: at level 0, 121
        // steps, about 2.4 s at Unity's default step.
        if (currentCooldown > 0)
            currentCooldown--;
        else if (firePressed) 
            Attack();
        // The flag is cleared every step, so a press made during cooldown is dropped rather than
        // queued.
        firePressed = false;
    }

    public void ResetHP()
    {
        HP = maxHP;
    }
    /*
     * Move the player with WASD
     */
    private void MovePlayer()
    {
        float horizontalAxis = Input.GetAxis("Horizontal");
        float verticalAxis = Input.GetAxis("Vertical");

        Vector2 movement = new Vector2(horizontalAxis, verticalAxis);
        // Normalize gives diagonal and partial input the same full strength as a straight press;
        // zero input stays zero, so there is no turn.
        movement.Normalize();

        if (movement.x != 0 || movement.y != 0)
            changeOrientation(movement);

        // Speed level 0 gives a force of 25, level 4 gives 45.
        rb2d.AddForce(movement * (5 + stats.Speed) *5f);
    }

    /*
    * Change the orientation to the direction the player is facing (after a move)
    */
    private void changeOrientation(Vector2 movement)
    {
        if (Mathf.Abs(movement.x) > Mathf.Abs(movement.y))
        {
            orientation = movement.x > 0 ? 1 : 3;
            // Only horizontal moves set flipX; a vertical move keeps the last flip.
            GetComponent<SpriteRenderer>().flipX = (movement.x < 0);
        }
        else
            orientation = movement.y > 0 ? 2 : 0;
    }

    /*
     * Instantiate a GeneralAttack gameObject in the direction
     * the player is facing
     */
    private void Attack()
    {
        GameObject atk = (GameObject)Resources.Load("Prefabs/P_PlayerAttack", typeof(GameObject));
        Vector3 spawnPos = transform.position;

        float distanceFromPlayer = 1.5f;

        switch (orientation)
        {
            case 0:
                spawnPos.y -= distanceFromPlayer;
                break;
            case 1:
                spawnPos.x += distanceFromPlayer;
                break;
            case 2:
                spawnPos.y += distanceFromPlayer;
                break;
            case 3:
                spawnPos.x -= distanceFromPlayer;
                break;
        }

        GameObject attack = Instantiate(atk, spawnPos, transform.rotation);
        // Damage is 1 + Strength level, so level 0 deals 1.
        attack.GetComponent<GeneralAttack>().SetDamage(1 + stats.Strength);

        currentCooldown = GetCooldownValue(stats.Attacks);
    }

    // Endure the appropriate HP lost when taking a damage

    void OnTriggerEnter2D(Collider2D other)
    {
        // A hit at exactly 0 HP is still taken; HP comes back only through ResetHP.
        if (HP >= 0 && other.tag.Equals("MonsterAttack"))
        {
            HP -= other.gameObject.GetComponent<GeneralAttack>().GetDamage();
            Debug.Log(gameObject.name + " -> HP:" + HP + "/" + maxHP);

            if (HP <= 0)
            {
                // GoBackHome only sets the target room. The move and HP refill happen on the
                // GameManager's next Update, and repeated calls set the same target again.
                GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
                gameManager.GetComponent<GameManager>().GoBackHome();
            }
            
        }
    }

    public void AddArtifact(string artifact)
    {
        // Only logs the name.
        Debug.Log("Player received artifact : "+artifact);
    }
}
