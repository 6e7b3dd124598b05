/*
 * Checks the stat rules directly: each test rebuilds the example scene, then calls the managers'
 * methods and compares the player's, the monsters' and the displays' values. No steps are run, so
 * no Start, Update or trigger takes part.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, on the example's scene with no frame loop.
public class RulesTests
{
    readonly CharacteristicsManager cha;
    readonly Characteristics player;
    readonly modificatorManager mod;

    public RulesTests()
    {
        Program.Build();
        cha = Camera.main.GetComponent<CharacteristicsManager>();
        player = cha.player;
        mod = GameTests.All<modificatorManager>().Single();
    }

    [Fact]
    public void RawCountsGiveClampedLevelsTablesAndDisplays()
    {
        // Speed follows the raw count; the others take (n + 1) / 2, truncated toward zero.
        foreach (var (raw, level, speed) in new[] { (3, 2, 3), (2, 1, 2), (-2, 0, -2), (-3, -1, -3), (20, 4, 4), (-20, -4, -4) })
        {
            cha.speed = raw;
            cha.strength = cha.attacks = cha.health = raw;
            cha.updateSpeed();
            cha.updateStrength();
            cha.updateAttacks();
            cha.updateHealth();
            Assert.Equal(new[] { speed, level, level, level }, new[] { player.Speed, player.Strength, player.Attacks, player.Health });
            // Level 2, for example, gives 16 + 4 = 20.
            Assert.Equal(16 + 2 * level, cha.pc.strength);
            Assert.Equal(16 + 2 * level, cha.pc.maxHP);
            // Each display shows the sprite at its value plus 4, so level -4 shows index 0.
            Assert.Equal(new[] { speed + 4, level + 4, level + 4, level + 4 }, cha.sprre.Select(r => System.Array.IndexOf(cha.spr, r.sprite)));
        }

        // Lowering limite to 2 lowers the clamp with it, so raw 20 gives 2.
        cha.limite = 2;
        cha.strength = 20;
        cha.updateStrength();
        Assert.Equal(2, player.Strength);
    }

    [Fact]
    public void HealthChangesRefillHPToTheNewMaximum()
    {
        // Code 7 raises the raw health to 1, which is level 1, so maxHP becomes 18 and HP is
        // refilled to 18; four code 8s take raw health to -3, which is level -1 and gives 14.
        mod.addSomething(7);
        Assert.Equal((18, 18), (cha.pc.maxHP, GameTests.HP(cha.pc)));
        for (int i = 0; i < 4; i++)
            mod.addSomething(8);
        Assert.Equal((14, 14), (cha.pc.maxHP, GameTests.HP(cha.pc)));
    }

    [Fact]
    public void MonsterStatsScaleTheLevelsByOneAndAHalfTruncatedTowardZero()
    {
        (player.Strength, player.Attacks, player.Health, player.Speed) = (-3, 3, 1, 2);
        // Each stat is times 1.5, truncated: -3 gives -4.5, so -4; 3 gives 4.5, so 4; 1 gives 1; 2
        // gives 3.
        cha.updateValues();
        Assert.All(cha.mobs, m => Assert.Equal((-4, 4, 1, 3), (m.Strength, m.Attacks, m.Health, m.Speed)));

        // updatemob takes the levels plus one.
        var mob = new GameObject("Ganesh").AddComponent<GaneshController>();
        cha.updatemob(mob);
        Assert.Equal((-3, 6, 3, 4f), (mob.strength, mob.attackSpeed, mob.maxHP, mob.speed));
    }

    [Fact]
    public void TileCodesRaiseOddAndLowerEvenEachItsStat()
    {
        for (int code = 1; code <= 8; code++)
        {
            // The counts carry over between codes: code 1 takes strength to 1 and code 2 takes it
            // back to 0, so at most one stat is nonzero at each check.
            mod.addSomething(code);
            int[] expected = new int[4];
            if (code % 2 == 1)
                expected[(code - 1) / 2] = 1;
            Assert.Equal(expected, new[] { cha.strength, cha.speed, cha.attacks, cha.health });
            Assert.Equal(expected, new[] { player.Strength, player.Speed, player.Attacks, player.Health });
        }
        // Codes outside 1 to 8 change nothing.
        foreach (int code in new[] { 0, 9, -1 })
            mod.addSomething(code);
        Assert.Equal(new int[4], new[] { cha.strength, cha.speed, cha.attacks, cha.health });
    }

    [Fact]
    public void CooldownIs240AtMinus4_120At0_60At4_And120Outside()
    {
        var ganesh = new GameObject("Ganesh").AddComponent<GaneshController>();
        // Level 1 gives 105 and level -1 gives 150, so each level above 0 takes 15 steps off 120
        // and each level below adds 30; levels beyond ±4 give 120.
        foreach (var (level, steps) in new[] { (-4, 240), (-1, 150), (0, 120), (1, 105), (4, 60), (5, 120), (-5, 120) })
            Assert.Equal((steps, steps), (cha.pc.GetCooldownValue(level), ganesh.GetCooldownValue(level)));
    }

    [Fact]
    public void NegativeDamageKeepsThePreviousDamage()
    {
        var attack = new GameObject("Attack").AddComponent<GeneralAttack>();
        attack.SetDamage(3);
        // A negative value is ignored, while zero is accepted.
        attack.SetDamage(-1);
        Assert.Equal(3, attack.GetDamage());
        attack.SetDamage(0);
        Assert.Equal(0, attack.GetDamage());
    }
}
