/*
 * A level object that pushes any live character it overlaps by continuousForce per second while
 * the game is not paused. A SuperKatana horn touching it destroys it and stops the horn's parent
 * body.
 */
using UnityEngine;

public class NudgingBubbles : LevelObject
{
    public Vector3 continuousForce = new Vector3(0, .05f, 0);

    public void OnTriggerEnter(Collider c)
    {
        Horn horn = c.GetComponent<Horn>();
        if (horn != null && horn.type == HornType.SuperKatana)
        {
            Destroy(this.gameObject);
            // The horn's parent must carry a Rigidbody; zeroing its velocity stops it when the
            // bubbles pop.
            c.transform.parent.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public void OnTriggerStay(Collider c)
    {
        Horn horn = c.GetComponent<Horn>();
        if (horn != null && horn.type == HornType.SuperKatana)
        {
            Destroy(this.gameObject);
            c.transform.parent.GetComponent<Rigidbody>().velocity = Vector3.zero;
            return;
        }
        Character character = c.GetComponent<Character>();
        if (!Game.paused && character != null && !character.dead)
        {
            // The default (0, 0.05, 0) lifts the character 0.05 units per second of contact;
            // OnTriggerStay runs with the physics step, matching fixedDeltaTime.
            c.GetComponent<Rigidbody>().MovePosition(c.transform.position + this.continuousForce * Time.fixedDeltaTime);
        }
    }
}
