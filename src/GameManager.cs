using UnityEngine;

public class GameManager : MonoBehaviour
{
    /*
    * Contains Scene and gameobject prefab to spawn when the stairs are used
    */
    public GameObject[] roomPrefabs;
    public GameObject homeSpawn;

    /*
     * Contains current spawned room gameobject
     */
    private int currentRoom;
    /// <summary>
    /// Setting wantedRoom only schedules a change; Update applies it on the next frame.
    /// </summary>
    private int wantedRoom;
    private GameObject player;
    private GameObject roomObject;

    // Start is called before the first frame update
    void Start()
    {
        currentRoom = 0;
        wantedRoom = 0;
        roomObject = null;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (currentRoom != wantedRoom)
            changeRoom();
    }

    /*
     * Erase current room object, generates the next room gameobject
     * and set the player to the entry point
     */
    private void changeRoom()
    {
        // Must be set before Instantiate, because RoomManager.Awake runs inside that call and
        // reads the room through GetRoomID.
        currentRoom = wantedRoom;

        if (roomObject)
            Destroy(roomObject);

        // Room 0 is home and has no prefab. The camera moves to homeSpawn but keeps its own z, so
        // the view stays the same distance from the scene.
        if (currentRoom == 0)
        {
            Vector3 pos = homeSpawn.transform.position;
            pos.z = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z;
            GameObject.FindGameObjectWithTag("MainCamera").transform.position = pos;
            player.transform.position = homeSpawn.transform.position;
            player.GetComponent<PlayerController>().ResetHP();
        }
        else
        {
            // Room n uses prefab n - 1.
            roomObject = Instantiate(roomPrefabs[currentRoom - 1]);
            roomObject.GetComponent<RoomManager>().SetPlayerToSpawn();
        }
    }

    public void GoBackHome()
    {
        wantedRoom = 0;
    }

    public void InitiateNextRoom()
    {
        // Stops at roomPrefabs.Length so the prefab index stays in range.
        if(wantedRoom<roomPrefabs.Length)
            wantedRoom++;
    }

    public int GetRoomID()
    {
        return currentRoom;
    }
}
