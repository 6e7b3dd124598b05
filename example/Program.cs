// The host's part, as the engine's scene would be: builds in code the objects, tags, names and inspector references
// that src/ reads, then runs the stand-in's frame loop on the keys read from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Build has to come first: Run steps the engine once per character read, and on an empty
        // scene no object would get a message.
        Build();
        Engine.Run(Console.In);
    }

    // Home at x 0, room 1 at x 10, room 2 at x 20.
    public static void Build()
    {
        // Clearing the scene, prefabs, pending destroys and touching pairs lets a second Build
        // (each test makes its own) start from nothing.
        Engine.Clear();

        // Made as prefabs, so they stay out of the scene and get no messages; only a copy of one
        // enters the scene, and a load by path finds them by these names.
        foreach (var (name, tag) in new[] { ("P_PlayerAttack", "PlayerAttack"), ("P_MonsterAttack", "MonsterAttack") })
        {
            GameObject attack = Make(name, tag, 0, 0, null, true);
            attack.AddComponent<Collider2D>();
            attack.AddComponent<GeneralAttack>();
        }

        // Room 1: RoomManager adds a GaneshController to each monster it spawns.
        GameObject monster = Make("Ganesh", "Untagged", 0, 0, null, true);
        Characteristics monsterStats = Body(monster);
        // The room is a prefab, so its spawn points, made as its children, stay out of the scene
        // with it; their positions are offsets, putting them at (15, 1) and (17, -1) while the
        // room sits at x 10.
        GameObject room1 = Make("Room_1", "RoomManager", 10, 0, null, true);
        RoomManager manager1 = room1.AddComponent<RoomManager>();
        manager1.spawnPoints = new[] { Make("SpawnPoint_1", "Untagged", 5, 1, room1), Make("SpawnPoint_2", "Untagged", 7, -1, room1) };
        manager1.monsterPrefab = monster;
        manager1.artifactPrefab = "Speed artifact";

        // Room 2: no spawn points, one monster of its own.
        GameObject room2 = Make("Room_2", "RoomManager", 20, 0, null, true);
        RoomManager manager2 = room2.AddComponent<RoomManager>();
        manager2.spawnPoints = new GameObject[0];
        manager2.artifactPrefab = "Strength artifact";
        // A child at offset 4, so x 24 with the room at x 20; as a prefab's child it is out of the
        // scene until the room is copied.
        GameObject simple = Make("Monster", "Untagged", 4, 0, room2);
        Characteristics simpleStats = Body(simple);
        MonsterController controller = simple.AddComponent<MonsterController>();
        controller.speed = 2;
        controller.cooldown = 60;
        controller.maxHP = 3;

        GameObject homeSpawn = Make("HomeSpawn", "Untagged", 0, 0);
        GameObject player = Make("Player", "Player", 0, 0);
        Characteristics playerStats = Body(player);
        PlayerController pc = player.AddComponent<PlayerController>();
        pc.maxHP = 16;
        pc.strength = 16;

        // Tiles "1" to "8": odd codes raise (y 2), even codes lower (y -2); strength at x 0, then speed, attacks, health.
        for (int code = 1; code <= 8; code++)
            Make("" + code, "tile", -2 * ((code - 1) / 2), code % 2 == 1 ? 2 : -2).AddComponent<Collider2D>();

        GameObject mainCamera = Make("Main Camera", "MainCamera", 0, 0);
        mainCamera.transform.position = new Vector3(0, 0, -10);
        Camera camera = mainCamera.AddComponent<Camera>();
        CharacteristicsManager cha = mainCamera.AddComponent<CharacteristicsManager>();
        cha.player = playerStats;
        cha.pc = pc;
        // These are the templates' stats, the prefab's and room 2's monster's; a copy does not
        // change them, since the camera is outside any copied hierarchy.
        cha.mobs = new[] { monsterStats, simpleStats };
        // Names run from "level -4" to "level 4", so index i holds level i - 4, and index 4, set
        // on each display below, is level 0.
        cha.spr = Sprites("level ", -4, 9);
        // The displays sit at x -6, -4, -2 and 0 on y 4; index 1 is the strength display.
        cha.sprre = new[] { "Speed", "Strength", "Attacks", "Health" }.Select((stat, i) => Make(stat, "Untagged", -6 + 2 * i, 4).AddComponent<SpriteRenderer>()).ToArray();
        foreach (SpriteRenderer display in cha.sprre)
            display.sprite = cha.spr[4];

        modificatorManager mod = Make("Modificators", "Untagged", 0, 0).AddComponent<modificatorManager>();
        mod.cha = cha;
        player.AddComponent<tile>().mod = mod;

        GameObject title = Make("Title", "Untagged", 0, 0);
        titleScreen screen = title.AddComponent<titleScreen>();
        screen.b = title.AddComponent<SpriteRenderer>();
        screen.spr = Sprites("title ", 0, 4);
        screen.b.sprite = screen.spr[0];

        GameManager gameManager = Make("GameManager", "GameManager", 0, 0).AddComponent<GameManager>();
        gameManager.roomPrefabs = new[] { room1, room2 };
        gameManager.homeSpawn = homeSpawn;

        // Gate_0 at x 3 is open from the start and leads to Spawn_1 at room 1's x 10; Gate_1 at x
        // 13 starts shut and leads to room 2's x 20.
        MakeGate("Gate_0", 3, camera, Make("Spawn_1", "Spawn", 10, 0)).interractable = true;
        MakeGate("Gate_1", 13, camera, Make("Spawn_2", "Spawn", 20, 0));
    }

    static GameObject Make(string name, string tag, float x, float y, GameObject parent = null, bool prefab = false)
    {
        // The initializer sets the tag only after the constructor has already put the object in
        // the scene or among the prefabs.
        var o = new GameObject(name, parent, prefab) { tag = tag };
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Characteristics Body(GameObject o)
    {
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<Collider2D>();
        o.AddComponent<SpriteRenderer>();
        return o.AddComponent<Characteristics>();
    }

    static Gate MakeGate(string name, float x, Camera camera, GameObject nextRoom)
    {
        GameObject o = Make(name, "Gate", x, 0);
        o.AddComponent<Collider2D>();
        Gate gate = o.AddComponent<Gate>();
        gate.main = camera;
        gate.nextRoom = nextRoom.transform;
        return gate;
    }

    static Sprite[] Sprites(string name, int first, int count) => Enumerable.Range(first, count).Select(i => new Sprite { name = name + i }).ToArray();
}
