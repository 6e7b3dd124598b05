/*
 * A short-lived hitbox that carries a damage value. Its lifetime counts down by one per fixed
 * step, from 60 unless the spawner sets another value, and the object is destroyed at zero.
 */
using UnityEngine;

public class GeneralAttack : MonoBehaviour
{
    private int _attackLife;
    private int _damage;

    // Awake runs inside Instantiate, before the caller's setters
    void Awake()
    {
        _attackLife = 60;
    }

    /*
     *  SETTERS
     */

    public void SetDamage(int damage)
    {
        // A negative value is ignored, keeping the previous damage, which is 0 if it was never
        // set.
        if(damage >= 0)
            _damage = damage;
    }

    /*
     *  GETTERS
     */

    public int GetDamage()
    {
        return _damage;
    }

    public void SetLifeTime(int lt)
    {
        _attackLife = lt;
    }

    void FixedUpdate()
    {
        if(_attackLife > 0)
        {
            _attackLife--;
        }
        else
        {
            Destroy(gameObject);
            Destroy(this);
        }
    }
}
