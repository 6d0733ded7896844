/*
 * Breaks a pot, spawns broken pieces and may drop a pickup. A baseball(Clone) breaks the pot on
 * contact while weapon 5 is held. Otherwise, on a frame where StaticVariables.actionEnter is set,
 * guns 1 to 4 break it if they have bullets or bullet sets left. Weapon 6 or no weapon (0) breaks
 * it only when the ray distance is under 0.2. actionEnter is shared by all pots and is cleared on
 * a break, so one action breaks at most one pot.
 */
using System;
using UnityEngine;

[Serializable]
public class collider_detector : MonoBehaviour
{
    public GameObject break_pot;
    public GameObject diamond;
    public GameObject health_pack;
    public bool must_game_card;
    public bool diamondFlag;
    public bool heart;

    public virtual void OnCollisionEnter(Collision other)
    {
        // This path skips the name and ammo checks, but breakIt still requires the pot name.
        if (other.transform.name == "baseball(Clone)" && StaticVariables.actionEnter && StaticVariables.whatWeaponHolding == 5)
        {
            breakIt();
            StaticVariables.actionEnter = false;
        }
    }

    public virtual void Update()
    {
        // This if has no braces, so the else further down belongs to the weapon-range test, not to
        // this name test.
        if (StaticVariables.actionEnter && transform.name == "Pot_prefab_to_break")
            if (StaticVariables.whatWeaponHolding > 0 && StaticVariables.whatWeaponHolding < 5)
            {
                var weapon = StaticVariables.whatWeaponHolding;
                if (weapon == 1)
                {
                    if (StaticVariables.pistolBulletCount > 0 || StaticVariables.pistolBulletSet > 0) breakIt();
                }
                else
                {
                    if (weapon == 2)
                    {
                        if (StaticVariables.shotgunBulletCount > 0 || StaticVariables.shotgunBulletSet > 0) breakIt();
                    }
                    else
                    {
                        if (weapon == 3)
                        {
                            if (StaticVariables.rifleBulletCount > 0 || StaticVariables.rifleBulletSet > 0) breakIt();
                        }
                        else
                        {
                            if (weapon == 4)
                            {
                                if (StaticVariables.machinegunBulletCount > 0 || StaticVariables.machinegunBulletSet > 0) breakIt();
                            }
                        }
                    }
                }
            }
            else
            {
                // !(d >= 0.2f) is true for distances under 0.2 and also for NaN.
                if (StaticVariables.whatWeaponHolding == 6 && !(StaticVariables.AtWhatWillyRayLookDistance >= 0.2f)) breakIt();
                else
                {
                    if (StaticVariables.whatWeaponHolding == 0 && !(StaticVariables.AtWhatWillyRayLookDistance >= 0.2f)) breakIt();
                }
            }
    }

    public virtual void LateUpdate()
    {
        // With no weapon and the ray at 0.2 or farther, the action is dropped after all Updates so
        // it does not stay set for a later frame.
        if (StaticVariables.whatWeaponHolding == 0 && !(StaticVariables.AtWhatWillyRayLookDistance < 0.2f)) StaticVariables.actionEnter = false;
    }

    public virtual void breakIt()
    {
        if (transform.name == "Pot_prefab_to_break")
        {
            Instantiate(break_pot, transform.position, Quaternion.identity);
            StaticVariables.actionEnter = false;
            Destroy(gameObject);
            StaticVariables.number_of_pots_broken++;
            select_bonus();
        }
    }

    public virtual void select_bonus()
    {
        // Pots with must_game_card drop no bonus here.
        if (!must_game_card)
        {
            int bonus;
            // diamondFlag takes priority over heart when both are set.
            if (diamondFlag) bonus = 1;
            else
            {
                if (heart) bonus = 2;
                else bonus = UnityEngine.Random.Range(1, 3);
            }

            if (bonus == 1) Instantiate(diamond, transform.position, Quaternion.identity);
            if (bonus == 2) Instantiate(health_pack, transform.position, Quaternion.identity);
            if (bonus == 3)
            {
            }

            if (bonus == 4) print("nothing this time");
        }
    }
}
