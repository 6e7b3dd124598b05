/*
 * An enemy that pushes itself toward the player with forces. It attacks when the player is within
 * range and its cooldown has run out, spawning a monster attack one unit toward the side it faces.
 * It takes damage from player attacks and, at zero HP, reports to the RoomManager and destroys
 * itself.
 */
using UnityEngine;
using Random = System.Random;

public class MonsterController : MonoBehaviour
{
    public float speed;
    public int cooldown;
    public int maxHP;
    public int strength;
    public int attackSpeed;

    private Rigidbody2D rb2d;

    private Characteristics stats;

    private GameObject player;
    private int currentCooldown;

    // (0 = down, 1 = right, 2 = up, 3 = left)
    private int orientation;

    private int HP;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        stats = GetComponent<Characteristics>();

        player = null;
        // HP starts from maxHP as set before Start runs.
        HP = maxHP;
    }

    void FixedUpdate()
    {
        Move();

        // Move sets player on its first call, so this line reads a player found on that same step.
        Vector2 distanceFromPlayer = new Vector2(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y);

        // Decrementing and attacking never happen in the same step: with cooldown 50, attacks come
        // at most every 51 steps.
        if (currentCooldown > 0)
            currentCooldown--;
        else if (distanceFromPlayer.SqrMagnitude() < 3)
        {
            Attack();
        }
    }

    /*
     * Make the monster follow the player
     */
    private void Move()
    {
        if(player == null) {
            player = GameObject.FindGameObjectWithTag("Player"); 
            return; 
        }
        Vector2 posPlayer = new Vector2(player.transform.position.x, player.transform.position.y);
        Vector2 posMonster = new Vector2(transform.position.x, transform.position.y);

        Vector2 movement = posPlayer - posMonster;

        if (movement.SqrMagnitude() < 1)
            return;

        movement.Normalize();

        changeOrientation(movement);

        // stats.Speed / 4 is integer division: levels -3..3 add 0 and ±4 add ±1, so speed 2 with
        // level 4 gives (2 + 1) × 10 = 30.
        rb2d.AddForce(movement * (speed + stats.Speed/4) * 10f);
    }

    /*
    * Change the orientation to the direction the ennemy is facing (after a move)
    */
    private void changeOrientation(Vector2 movement)
    {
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
        GameObject atk = (GameObject)Resources.Load("Prefabs/P_MonsterAttack", typeof(GameObject));
        Vector3 spawnPos = transform.position;

        switch (orientation)
        {
            case 0:
                // The attack spawns one unit toward the facing side.
                spawnPos.y--;
                break;
            case 1:
                spawnPos.x++;
                break;
            case 2:
                spawnPos.y++;
                break;
            case 3:
                spawnPos.x--;
                break;
        }

        GameObject attack = Instantiate(atk, spawnPos, transform.rotation);
        // No lifetime is set, so the attack lasts the default 60 steps.
        attack.GetComponent<GeneralAttack>().SetDamage(1 + stats.Strength);

        currentCooldown = cooldown;
    }

    // Endure the appropriate HP lost when taking a damage
    void OnTriggerEnter2D(Collider2D other)
    {
        // Destroy takes effect at the end of the frame, so the HP > 0 check makes EnemyDied be
        // reported once.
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
