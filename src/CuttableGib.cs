/*
 * A gib that a saw horn cuts while touching it, once it has existed longer than
 * timeBeforeCuttable. Cutting counts toward achievements, shows the point value, spawns an
 * optional effect and random smaller gibs flung left, adds to the kill score and the health pickup
 * emit scalar, then destroys the object.
 */
using UnityEngine;

public class CuttableGib : MonoBehaviour 
{
    public Transform cutFx;
    public Transform[] gibGibs;

    private float timer;

    public int numSawGibs = 3;

    public int value = 5;

    public float timeBeforeCuttable = 0.15f;

    public float healthPickupScalarChange = 0.00001f;

    // == MONO ==
    public void Update()
    {
        timer += Time.deltaTime;
    }

    public void Cut()
    {
        Achievements.data.gibsCut++;

        (Instantiate(Target.pointDisplayPrefab, transform.position + Vector3.up, Quaternion.identity) as Transform).GetComponent<TMPro.TextMeshPro>().text = value.ToString();

        if (cutFx != null)
        {
            Instantiate(cutFx, transform.position + Random.insideUnitSphere + Vector3.left * 0.25f, Quaternion.identity);
        }

        if (gibGibs.Length > 0)
        {
            // Gibs are picked at random with repeats, so numSawGibs may exceed the array length.
            for (int k = 0; k < numSawGibs; k++)
            {
                (Instantiate(gibGibs[
                    Random.Range(0, gibGibs.Length)
                    ], transform.position + Random.insideUnitSphere * 0.5f, Quaternion.identity
                ) as Transform).GetComponent<Rigidbody>().AddForce(
                    Random.insideUnitSphere * 10f + Vector3.left * 5f, ForceMode.VelocityChange
                );
            }
        }

        Game.instance.killScore += (int)Mathf.Floor(value * PilotFish.fishMultiplier);

        Game.instance.healthPowerupSpawner.emitScalar += healthPickupScalarChange;

        // Only the bonus part is stored here: value 5 with multiplier 2 adds 10 to the kill score
        // and sets 5 here.
        PilotFish.pointsJustEarned = Mathf.Round(value * PilotFish.fishMultiplier - value);

        Destroy(gameObject);
    }

    public void OnTriggerStay(Collider c)
    {
        if (timer > timeBeforeCuttable)
        {
            var h = c.gameObject.GetComponent<Horn>();

            if (h != null && h.type == HornType.Saw)
            {
                Cut();
            }
        }
    }

}
