/*
 * Four integer stat levels per object, read by controllers and managers.
 */
using UnityEngine;

public class Characteristics : MonoBehaviour
{
    public int Strength = 0;
    public int Speed = 0;
    public int Health = 0;
    public int Attacks = 0;
}
