/*
 * While the object overlaps a collider tagged tile and named with a nonzero number, each Fire1
 * press sends that number to modificatorManager.addSomething.
 */
using UnityEngine;

public class tile : MonoBehaviour
{
    public modificatorManager mod;

    bool act = false;

    int last = 0;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && act)
        {
            mod.addSomething(last);
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "tile" && int.Parse(collision.gameObject.name)!=0)
        {
            act = true;
            last = int.Parse(collision.gameObject.name);
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        // Any collider leaving clears the flag, including one that is not a tile.
        act = false;
    }
}
