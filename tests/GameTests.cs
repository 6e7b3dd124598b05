using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One test a job, on the example's scene stepped with keys.
public class GameTests
{
    /// <summary>
    /// Collects what Debug.Log and every sprite change print, so tests can search it for the
    /// artifact messages.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly GameObject player;
    readonly PlayerController pc;
    readonly GameManager gameManager;

    public GameTests()
    {
        // Set before Build, because Build already assigns sprites, and each assignment prints a
        // line.
        Console.SetOut(log);
        Program.Build();
        player = GameObject.FindGameObjectWithTag("Player");
        pc = player.GetComponent<PlayerController>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// GetField gives null when the type has no such non-public field, and GetValue on that null
    /// then throws.
    /// </summary>
    public static int HP(MonoBehaviour m) => (int)m.GetType().GetField("HP", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);

    static void Play(string keys) => Engine.Run(new StringReader(keys));

    // Steps with one key until done, at most 1000 steps; returns the steps taken.
    static int PlayUntil(char key, Func<bool> done)
    {
        int steps = 0;
        // After 1000 steps the loop gives up, and the Assert.True that follows fails the test.
        for (; steps < 1000 && !done(); steps++)
            Engine.Step(key);
        Assert.True(done());
        return steps;
    }

    /// <summary>
    /// Only the scene is searched, so prefabs and their children are never counted, while inactive
    /// scene objects are.
    /// </summary>
    public static T[] All<T>() => Engine.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Single throws unless exactly one active object has this tag and name.
    /// </summary>
    static GameObject Named(string tag, string name) => GameObject.FindGameObjectsWithTag(tag).Single(o => o.name == name);

    void EnterRoom1()
    {
        PlayUntil('d', () => gameManager.GetRoomID() == 1);
        // '.' maps to no button or axis, so this idle step lets objects made on entry get their
        // Start.
        Play(".");
    }

    [Fact]
    public void ThreeFirePressesHideTheTitle()
    {
        titleScreen title = All<titleScreen>().Single();
        // Each press advances the title by one sprite, so two presses go from "title 0" to "title
        // 2".
        Play("  ");
        Assert.Equal("title 2", title.b.sprite.name);
        Play(" ");
        Assert.Equal("title 3", title.b.sprite.name);
        // A title still active would look past its four sprites.
        Play(" ");
        Assert.Equal("title 3", title.b.sprite.name);
    }

    [Fact]
    public void RightMovesThePlayerAndLeftMovesItBackFlipped()
    {
        Play("ddddd");
        float x = player.transform.position.x;
        Assert.True(x > 0);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Play(new string('a', 20));
        Assert.True(player.transform.position.x < x);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void FireSpawnsAHitboxAheadOncePerCooldown()
    {
        player.GetComponent<Characteristics>().Strength = 2;
        // The press is kept for the next fixed step.
        Play("d .");
        GameObject hit = GameObject.FindGameObjectWithTag("PlayerAttack");
        // The hitbox is expected 1.5 units right of the player, compared to one decimal place.
        Assert.Equal(1.5f, hit.transform.position.x - player.transform.position.x, 1);
        Assert.Equal(3, hit.GetComponent<GeneralAttack>().GetDamage());
        // Two more presses during the cooldown leave the single hitbox.
        Play("  ");
        Assert.Single(GameObject.FindGameObjectsWithTag("PlayerAttack"));
    }

    [Fact]
    public void FireOnTile1RaisesStrengthOnlyWhileStandingOnIt()
    {
        CharacteristicsManager cha = Camera.main.GetComponent<CharacteristicsManager>();
        // Thirty steps up bring the player onto tile 1 at (0, 2), then a press raises the raw
        // strength to 1; 16 + 2 * 1 gives 18, and 1 * 1.5 truncates to 1 for the monsters.
        Play(new string('w', 30) + new string('.', 10) + " ");
        Assert.Equal(1, cha.player.Strength);
        Assert.Equal(18, pc.strength);
        Assert.Equal("level 1", cha.sprre[1].sprite.name);
        Assert.All(cha.mobs, m => Assert.Equal(1, m.Strength));

        // Pressing fire after walking off the tile leaves the raw count at 1.
        Play(new string('d', 30) + new string('.', 10) + "   ");
        Assert.Equal(1, cha.strength);
    }

    [Fact]
    public void Gate0TakesThePlayerToRoom1()
    {
        PlayUntil('d', () => gameManager.GetRoomID() == 1);
        Assert.Equal(Named("Spawn", "Spawn_1").transform.position, player.transform.position);
        Play(".");
        GaneshController[] monsters = All<GaneshController>();
        Assert.Equal(2, monsters.Length);
        Assert.All(monsters, m => Assert.Equal((1, 1), (m.strength, m.attackSpeed)));
        // The camera's move to room 1 is expected to take steps, not happen on arrival.
        PlayUntil('.', () => Camera.main.transform.position == new Vector3(10, 0, -10));
    }

    [Fact]
    public void GaneshChasesWindsUpAndStrikes()
    {
        EnterRoom1();
        GaneshController ganesh = All<GaneshController>()[0];
        float Distance() => Vector3.Distance(ganesh.transform.position, player.transform.position);
        float start = Distance();
        // Math.Sqrt(7) is about 2.65 units.
        PlayUntil('.', () => Distance() < Math.Sqrt(7));
        Assert.True(Distance() < start);
        // More than 30 steps between closing in and the first damage show a wind-up before the
        // strike.
        Assert.True(PlayUntil('.', () => HP(pc) < 16) > 30);
        Assert.Equal(16 - (8 + ganesh.GetComponent<Characteristics>().Strength), HP(pc));

        // A strike lives 500 steps, not the default 60.
        GameObject strike = GameObject.FindGameObjectWithTag("MonsterAttack");
        Play(new string('.', 100));
        Assert.True(strike);
        Play(new string('.', 500));
        Assert.False(strike);
    }

    [Fact]
    public void KillingBothMonstersHandsOverTheArtifactAndOpensGate1()
    {
        // Strength 4 kills a monster in one hit; attacks 4 keeps a hitbox out.
        modificatorManager mod = All<modificatorManager>().Single();
        // Seven raises of strength (code 1) and of attacks (code 5) give level (7 + 1) / 2 = 4
        // each, the default clamp.
        for (int i = 0; i < 7; i++)
        {
            mod.addSomething(1);
            mod.addSomething(5);
        }
        EnterRoom1();
        PlayUntil(' ', () => All<GaneshController>().Length == 0);
        Assert.Contains("Player received artifact : Speed artifact", log.ToString());
        Assert.True(Named("Gate", "Gate_1").GetComponent<Gate>().interractable);
        // Clearing the room leaves the game in room 1; it does not move on by itself.
        Assert.Equal(1, gameManager.GetRoomID());
    }

    [Fact]
    public void DeathSendsThePlayerHomeWithFullHP()
    {
        EnterRoom1();
        // The player stays idle until the monsters kill it.
        PlayUntil('.', () => gameManager.GetRoomID() == 0);
        Assert.Equal(gameManager.homeSpawn.transform.position, player.transform.position);
        Assert.Equal(16, HP(pc));
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void Room2MonsterChasesStrikesAndReportsItsDeath()
    {
        Play(".");
        // The two calls skip walking through the gates; after them the test expects room 2's
        // single MonsterController.
        gameManager.InitiateNextRoom();
        gameManager.InitiateNextRoom();
        Play("d");
        MonsterController monster = All<MonsterController>().Single();
        float start = monster.transform.position.x;
        PlayUntil('.', () => HP(pc) < 16);
        Assert.True(monster.transform.position.x < start);
        Assert.Equal(16 - (1 + monster.GetComponent<Characteristics>().Strength), HP(pc));
        PlayUntil(' ', () => !monster);
        Assert.Contains("Player received artifact : Strength artifact", log.ToString());
    }
}
