/*
 * A RoomManager comes with each room prefab. Awake finds the spawn point and gate named after the
 * current room ID. Start spawns one monster per spawn point, equips it with GaneshController and
 * counts it. EnemyDied counts deaths; when the count reaches zero it hands the artifact name to
 * the player and makes the gate interractable.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject monsterPrefab;
    public string artifactPrefab;

    private CharacteristicsManager manager;

    private int roomID;
    private int nbAliveMonsters;

    private GameObject gate;
    private GameObject playerSpawn;

    void Awake()
    {
        
        // Instantiate runs Awake right away, after GameManager has set currentRoom, so playerSpawn
        // is ready before SetPlayerToSpawn. Room 2 matches Spawn_2 and Gate_2; if several objects
        // match, the last one found wins.
        roomID = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().GetRoomID();

        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Spawn");
        foreach (GameObject spawn in spawns)
            if (spawn.name.Equals("Spawn_" + roomID))
                playerSpawn = spawn;

        gate = null;
       
        GameObject[] gates = GameObject.FindGameObjectsWithTag("Gate");
        foreach (GameObject g in gates)
            if (g.name.Equals("Gate_" + roomID))
                gate = g;
    }

    // Start is called before the first frame update
    void Start()
    {
        manager = Camera.main.GetComponent<CharacteristicsManager>();
        foreach (GameObject spawnPoint in spawnPoints)
        {
            // Each monster is parented to its spawn point and scaled by updatemob right after its
            // controller is added.
            GameObject monster = Instantiate(monsterPrefab, spawnPoint.transform);
            GaneshController c=  monster.AddComponent<GaneshController>();
            manager.updatemob(c);
            nbAliveMonsters++;
        }

        // A room with no spawn points opens its gate at once.
        if (nbAliveMonsters == 0 && gate!=null)
        {
            gate.GetComponent<Gate>().toggleInterractable();
        }
    }

    /*
     * Handle what happen when an enemy died
     */
    public void EnemyDied()
    {
        nbAliveMonsters--;

        // <= 0 also covers extra calls after the count has run out.
        if (nbAliveMonsters <= 0)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            player.GetComponent<PlayerController>().AddArtifact(artifactPrefab);

            if (gate != null)
                gate.GetComponent<Gate>().toggleInterractable();
        }
    }

    public void SetPlayerToSpawn()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        player.transform.position = playerSpawn.transform.position;
    }
}
