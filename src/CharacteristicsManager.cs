/*
 * Turns the raw modifier counters into the player's stat levels, clamped between -4 and limite. It
 * pushes the derived strength and maxHP into PlayerController, shows each level as a sprite, and
 * scales mob stats from the player's levels through the four ratios. modificatorManager changes
 * one counter, then calls the matching update method and updateValues. Update also calls
 * updateValues every frame. updatemob sets up a newly added GaneshController from the player's
 * levels plus one.
 */
using UnityEngine;

public class CharacteristicsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the player's clamped levels, each written by its update method below.
    /// </summary>
    public Characteristics player;
    /// <summary>
    /// updateValues overwrites every entry each frame, so values set on these in the inspector do
    /// not last.
    /// </summary>
    public Characteristics[] mobs;

    public PlayerController pc;

    // Start is called before the first frame update
    void Start()
    {
        // Asks Unity to render at 60 frames per second, which also paces Update and so
        // updateValues.
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        if (speedArti)
        {
        }
        if (strengthArti)
        {
        }
        if (healthArti)
        {
        }
        if (attacksArti)
        {
        }
        updateValues();
    }

    public void updatemob(GaneshController mob)
    {
        // Works from the player's levels plus one, so level 0 still gives a positive base: 1 times
        // the default ratio 1.5 is 1.5, truncated to 1.
        float Speed = player.Speed + 1;
        float Strength = player.Strength + 1;
        float Health = player.Health + 1;
        float Attacks = player.Attacks + 1;
        Debug.Log(Speed + " " + Strength + " " + Health + " " + Attacks);
        // Each product is cast to int, which truncates toward zero; each stat is scaled by one of
        // the four ratios.
        mob.strength =(int) (Strength * speedRatio);
        mob.attackSpeed = (int)(Attacks * strengthRatio);
        mob.maxHP = (int)(Health * attacksRatio);
        mob.speed =(int)( Speed * healthRatio);
    }

    public void updateValues()
    {
        // Uses the player's current levels with no offset: with the default 1.5, level 3 gives
        // (int)4.5 = 4 and level -3 gives -4, since the cast truncates toward zero.
        float Speed = player.Speed;
        float Strength = player.Strength;
        float Health = player.Health;
        float Attacks = player.Attacks;

        foreach (Characteristics c in mobs)
        {
            c.Strength =(int) (Strength * speedRatio);
            c.Attacks = (int)(Attacks * strengthRatio);
            c.Health =(int)( Health * attacksRatio);
            c.Speed = (int)(Speed * healthRatio);
        }
    }

    /// <summary>
    /// Raw counters that modificatorManager steps by one. The player's levels are derived from them
    /// and clamped, so a counter can run past the range while the level stays at the edge.
    /// </summary>
    public int speed = 0;
    public int strength = 0;
    public int health = 0;
    public int attacks = 0;

    /// <summary>
    /// Each flag is flipped by its toggle method below; each ratio scales mob stats in updatemob
    /// and updateValues.
    /// </summary>
    public bool speedArti = false;
    public float speedRatio = 1.5f;

    public bool strengthArti = false;
    public float strengthRatio = 1.5f;

    public bool healthArti = false;
    public float healthRatio = 1.5f;

    public bool attacksArti = false;
    public float attacksRatio = 1.5f;

    /// <summary>
    /// Upper clamp for all four levels; the lower clamp is fixed at -4. Sprite lookups use level +
    /// 4, so spr needs at least limite + 5 entries.
    /// </summary>
    public int limite=4;

    public void toggleSpeedArtifact()
    {
        speedArti = !speedArti;
    }

    public void toggleStrengthArtifact()
    {
        strengthArti = !strengthArti;
    }

    public void toggleHeathArtifact()
    {
        healthArti = !healthArti;
    }

    public void toggleAttacksArtifact()
    {
        attacksArti = !attacksArti;
    }

    /// <summary>
    /// Speed uses the counter directly, one level per step, while the other three stats halve it.
    /// </summary>
    public void updateSpeed()
    {
        player.Speed = speed;
        if (player.Speed > limite)
            player.Speed = limite;

        if (player.Speed < -4)
            player.Speed = -4;
      
        // Level + 4 maps -4..4 to sprite indexes 0..8; sprre slot 0 shows speed, 1 strength, 2
        // attacks and 3 health.
        sprre[0].sprite = spr[player.Speed+4];
    }

    public Sprite[] spr;
    public SpriteRenderer[] sprre;

    public void updateStrength()
    {
        // Integer division truncates toward zero, so counters 1 and 2 give 1, 3 gives 2, -1 gives
        // 0 and -3 gives -1; two steps make one level.
        player.Strength = (strength + 1) / 2;
        if (player.Strength > limite)
            player.Strength = limite;

        if (player.Strength < -4)
            player.Strength = -4;

        // Sets PlayerController.strength to 16 + 2 × level, from 8 at -4 to 24 at 4; a level above
        // 4 (only if limite is raised) leaves it unchanged.
        if (player.Strength == -4)
        {
            pc.strength = 8;
        }
        else if (player.Strength == -3)
        {
            pc.strength = 10;
        }
        else if (player.Strength == -2)
        {
            pc.strength = 12;
        }
        else if (player.Strength == -1)
        {
            pc.strength = 14;
        }
        else if (player.Strength == 0)
        {
            pc.strength = 16;
        }
        else if (player.Strength == 1)
        {
            pc.strength = 18;
        }
        else if (player.Strength == 2)
        {
            pc.strength = 20;
        }
        else if (player.Strength == 3)
        {
            pc.strength = 22;
        }
        else if (player.Strength == 4)
        {
            pc.strength = 24;
        }

        sprre[1].sprite = spr[player.Strength + 4];
    }

    public void updateAttacks()
    {
        // Same halving and clamping as strength.
        player.Attacks = (attacks + 1) / 2;
        if (player.Attacks > limite)
            player.Attacks = limite;

        if (player.Attacks < -4)
            player.Attacks = -4;

        sprre[2].sprite = spr[player.Attacks +4];

        pc.GetCooldownValue(player.Attacks);
    }

    public void updateHealth()
    {
        player.Health = (health + 1) / 2;
        if (player.Health > limite)
            player.Health = limite;

        if (player.Health < -4)
            player.Health = -4;

        // maxHP follows the same 16 + 2 × level table, e.g. level -1 gives 14.
        if (player.Health == -4)
        {
            pc.maxHP = 8;
        }
        else if (player.Health == -3)
        {
            pc.maxHP = 10;
        }
        else if (player.Health == -2)
        {
            pc.maxHP = 12;
        }
        else if (player.Health == -1)
        {
            pc.maxHP = 14;
        }
        else if (player.Health == 0)
        {
            pc.maxHP = 16;
        }
        else if (player.Health == 1)
        {
            pc.maxHP = 18;
        }
        else if (player.Health == 2)
        {
            pc.maxHP = 20;
        }
        else if (player.Health == 3)
        {
            pc.maxHP = 22;
        }
        else if (player.Health == 4)
        {
            pc.maxHP = 24;
        }
        // HP refills to the new maximum.
        pc.ResetHP();

        sprre[3].sprite = spr[player.Health + 4];
    }
}
