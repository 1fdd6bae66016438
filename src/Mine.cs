/*
 * A mine that explodes, spawning its explosion and destroying itself, when a live character past
 * its damage cooldown touches it. A skewer horn carrying enough skewered fish also sets it off, as
 * does a wrecking-ball pilot fish when vulnerableToPilotFish is set. The base Obstacle bullet
 * handling runs first. OnTriggerStay repeats the same checks every physics step, so a contact that
 * failed at entry can still trigger later, for example once a cooldown ends or more fish are
 * skewered.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Mine : Obstacle
{
    public Transform explosion;
    public bool vulnerableToPilotFish = true;
    bool dead;

    public override void Die()
    {
        // Set before Destroy so later trigger calls in the same frame return early.
        this.dead = true;
        Instantiate(this.explosion, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    public override void OnTriggerEnter(Collider c)
    {
        // Destroy waits for the end of the frame, so a mine that has died ignores later contacts.
        if (this.dead)
        {
            return;
        }
        base.OnTriggerEnter(c);
        Horn horn = c.GetComponent<Horn>();
        if (horn != null)
        {
            if (horn.type == HornType.Skewer)
            {
                if (horn.fishSkewered.Count >= horn.numFishNeededToKillMine)
                {
                    // A skewer kill uses up every skewered fish: each still-existing one is
                    // destroyed and the list is replaced with an empty one.
                    Achievements.data.mineSkewerKills++;
                    this.Die();
                    foreach (Target t in horn.fishSkewered)
                    {
                        if (t != null)
                        {
                            Destroy(t.gameObject);
                        }
                    }
                    horn.fishSkewered = new System.Collections.Generic.List<Target>();
                    if (horn.justKilledMineWithSkewerFX != null)
                    {
                        Instantiate(horn.justKilledMineWithSkewerFX, horn.transform.position, Quaternion.identity);
                    }
                }
            }
        }
        else
        {
            Character character = c.GetComponent<Character>();
            // The mine deals its damage once and is used up, so one mine cannot hurt a character
            // twice.
            if (character != null && !character.dead && character.damageTimer <= 0)
            {
                character.Damage(this.damage);
                this.Die();
            }
            else
            {
                PilotFish pFish = c.GetComponent<PilotFish>();
                // Pilot fish only count when they are the WreckingBall type and the mine allows
                // it.
                if (this.vulnerableToPilotFish && pFish != null && pFish.type == PilotFishType.WreckingBall)
                {
                    Achievements.data.mineWreckKills++;
                    this.Die();
                }
            }
        }
    }

    public void OnTriggerStay(Collider c)
    {
        this.OnTriggerEnter(c);
    }
}
