/*
 * A trigger that, once made interractable, reacts to the Player entering it. It starts a camera
 * pan toward nextRoom and asks the GameManager to advance to the next room. Update carries out the
 * pan one step per frame until the camera reaches the target.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    public bool activated=false;
    public bool interractable=false;

    public Camera main;
    public Transform nextRoom;

    public void Update()
    {
        float moveSpeed = 0.2f;

        if (activated)
        {
            Vector3 nextPos = nextRoom.position;
            nextPos.z = main.transform.position.z;
            // The camera moves 0.2 units per frame, so the pan speed depends on frame rate: 12
            // units per second at 60 fps.
            main.transform.position = Vector3.MoveTowards(main.transform.position, nextPos, moveSpeed);
            if (main.transform.position == nextPos)
                activated = false;
        }
        if (Vector3.Distance(main.transform.position, nextRoom.position) < 0.001f)
            activated = false;
    }

    public void triggerActivated()
    {
        activated = !activated;
    }

    // Animate smoothly camera when entering a gate
    private void animateCamera()
    {
        if (main!=null)
        activated = true;
    }

    // Set the game manager next room
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if ((interractable)&&(collision.gameObject.tag == "Player"))
        {
            animateCamera();
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().InitiateNextRoom();
        }
    }

    /// <summary>
    /// Sets the flag rather than flipping it.
    /// </summary>
    public void toggleInterractable()
    {
        interractable = true;
    }
}
