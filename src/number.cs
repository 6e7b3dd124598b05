/*
 * A holder for a sprite array, with no behaviour of its own.
 */
using UnityEngine;

public class number : MonoBehaviour
{
    public Sprite[] spr;
}
