/*
 * An enemy that chases the player by applying physics forces. When it is off cooldown and close
 * enough, it winds up for 30 fixed steps and then spawns a monster attack 1.5 units toward the
 * side it faces. Its movement force, damage and cooldown come from the Characteristics on the same
 * object. Player attacks lower its HP; at zero it reports to the RoomManager and destroys itself.
 */
using UnityEngine;
using Random = System.Random;

public class GaneshController : MonoBehaviour
{
    public float speed;
    public int cooldown;
    public int maxHP;
    public int strength;
    public int attackSpeed;

    private Rigidbody2D rb2d;

    private Characteristics stats;

    private GameObject player;
    /// <summary>
    /// Fixed steps left before a new windup may start; it keeps counting down during a windup.
    /// </summary>
    private int currentCooldown;

    // (0 = down, 1 = right, 2 = up, 3 = left)
    private int orientation;

    private int HP;
    private int phase;

    /// <summary>
    /// Fixed steps left in the windup before Attack fires; 0 means not winding up.
    /// </summary>
    private int wantsToAttack;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        stats = GetComponent<Characteristics>();

        player = null;

        speed = 1;
        maxHP = 5;
        HP = maxHP;
        phase = 0;
        wantsToAttack = 0;
    }

    /// <summary>
    /// Maps level -4..4 to 240, 210, 180, 150, 120, 105, 90, 75 and 60 steps, so each level below
    /// zero adds 30 and each level above removes 15; any other value gives 120.
    /// </summary>
    public int GetCooldownValue(int attackSpeed)
    {
        int tmp = 0;
        switch (attackSpeed)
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

        return 120 + tmp;
    }

    void FixedUpdate()
    {
        if (phase == 0)
        {
            if (currentCooldown > 0)
                currentCooldown--;

            // While winding up the monster adds no force and does not check range.
            if(wantsToAttack>0)
            {
                wantsToAttack--;
                if (wantsToAttack <= 0)
                    Attack();
            }
            
            else
            {
                Move();
                // Relies on Move having found the player: on the first step Move looks it up and
                // returns, and this line then reads it.
                Vector2 distanceFromPlayer = new Vector2(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y);

                // 7 is a squared distance, so the range is about 2.65 units; 30 fixed steps are
                // 0.6 s at Unity's default 0.02 s step.
                if (currentCooldown <= 0 && distanceFromPlayer.SqrMagnitude() < 7)
                    wantsToAttack=30;

            }
        }
    }

    /*
     * Make the monster follow the player
     */
    private void Move()
    {
        // Until a Player-tagged object is found, each call only searches and adds no force.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            return;
        }
        Vector2 posPlayer = new Vector2(player.transform.position.x, player.transform.position.y);
        Vector2 posMonster = new Vector2(transform.position.x, transform.position.y);

        Vector2 movement = posPlayer - posMonster;

        // Within 1 unit no force is added, so the monster stops pushing once it is close.
        if (movement.SqrMagnitude() < 1)
            return;

        movement.Normalize();

        changeOrientation(movement);
        // The force scales with 5 + Speed level: level 0 gives 25, level -4 gives 5.
        rb2d.AddForce(movement * (5 + stats.Speed) *5f);
    }

    /*
    * Change the orientation to the direction the ennemy is facing (after a move)
    */

    private void changeOrientation(Vector2 movement)
    {
        // Ties between |x| and |y| fall to the vertical branch, so (0.7, -0.7) faces down.
        if (Mathf.Abs(movement.x) > Mathf.Abs(movement.y))
            orientation = movement.x > 0 ? 1 : 3;
        else
            orientation = movement.y > 0 ? 2 : 0;
    }
    /*
     * Instantiate a GeneralAttack gameObject in the direction
     * the monster is facing
     */
    private void Attack()
    {
        // The prefab is loaded from Resources on each attack.
        GameObject atk = (GameObject)Resources.Load("Prefabs/P_MonsterAttack", typeof(GameObject));
        Vector3 spawnPos = transform.position;

        float distanceFromMonster = 1.5f;
        switch (orientation)
        {
            case 0:
                spawnPos.y -= distanceFromMonster;
                break;
            case 1:
                spawnPos.x += distanceFromMonster;
                break;
            case 2:
                spawnPos.y += distanceFromMonster;
                break;
            case 3:
                spawnPos.x -= distanceFromMonster;
                break;
        }

        GameObject attack = Instantiate(atk, spawnPos, transform.rotation);
        // Damage is 8 + Strength, and SetDamage ignores negatives. The 500-step lifetime replaces
        // the default 60.
        attack.GetComponent<GeneralAttack>().SetDamage(8 + stats.Strength);
        attack.GetComponent<GeneralAttack>().SetLifeTime(500);

        // The cooldown comes from this object's Attacks level, not from the cooldown or
        // attackSpeed fields.
        currentCooldown = GetCooldownValue(stats.Attacks);
    }

    // Endure the appropriate HP lost when taking a damage
    void OnTriggerEnter2D(Collider2D other)
    {
        // Destroy takes effect at the end of the frame, so the HP > 0 check ignores further hits
        // in that frame and EnemyDied is reported once.
        if (HP > 0 && other.tag.Equals("PlayerAttack"))
        {
            HP -= other.gameObject.GetComponent<GeneralAttack>().GetDamage();
            Debug.Log(gameObject.name + " -> HP: " + HP + "/" + maxHP);

            if (HP <= 0)
            {
                GameObject room = GameObject.FindGameObjectWithTag("RoomManager");
                room.GetComponent<RoomManager>().EnemyDied();
                Destroy(gameObject);
                Destroy(this);
            }
        }
    }

}
