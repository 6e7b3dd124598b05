/*
 * Maps a tile number to a one-step change of a stat counter in CharacteristicsManager. It then
 * recomputes that stat and refreshes the mob values.
 */
using UnityEngine;
using UnityEngine.Events;

public class modificatorManager : MonoBehaviour
{
    public UnityEvent[] ev;

    public bool active = true;

    public CharacteristicsManager cha;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void addSomething(int val)
    {
        bool isNeg = true;

        // Odd values raise a stat and even values lower it: 1/2 strength, 3/4 speed, 5/6 attacks,
        // 7/8 health. Any other value changes nothing.
        if (val % 2 == 1)
            isNeg = false;

        if (val == 1 || val == 2)
            addStrength(isNeg ? -1 : 1);


        if (val == 3 || val == 4)
            addSpeed(isNeg ? -1 : 1);
            

        if (val == 5 || val == 6)
            addAttack(isNeg ? -1 : 1);
            

        if (val == 7 || val == 8)
            addhealth(isNeg ? -1 : 1);
            
    }

    private void addStrength(int val)
    {
        // Each helper bumps the counter first, so the update sees the new value.
        cha.strength += val;
        cha.updateStrength();
        cha.updateValues();
    }

    private void addSpeed(int val)
    {
        cha.speed += val;
        cha.updateSpeed();
        cha.updateValues();
    }

    private void addAttack(int val)
    {
        cha.attacks += val;
        cha.updateAttacks();
        cha.updateValues();
    }

    private void addhealth(int val)
    {
        cha.health += val;
        cha.updateHealth();
        cha.updateValues();
    }
}
