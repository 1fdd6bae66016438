/*
 * A level object that moves like others until a Character touches it, then explodes: it hides its
 * graphics, shakes the camera, grows its trigger box to 100 units per side and spawns the
 * explosion effect. While exploded, any obstacle not marked indestructable and any Target entering
 * the box dies through SmartbombDie.
 */
using UnityEngine;

public class SmartBomb : LevelObject 
{
	public BoxCollider collider;
    public Transform explosionFX;
    public GameObject[] gfx;
    
    private bool exploded = false;

    private float lifeTimer;

    private Transform explosion;

    public float expansionSpeed = 1.0f;

    public float lifeSpan = 3.0f;

    public float cameraShakeForce = 5.0f;

    public override void FixedUpdate()
    {
        if (!Game.paused)
        {
            if (exploded)
            {
                // The timer runs only after the explosion and stops while the game is paused, and
                // movement also stops once exploded.
                lifeTimer += Time.deltaTime;

                if (lifeTimer >= lifeSpan)
                {
                    Destroy(explosion.gameObject);
                    Destroy(gameObject);
                }
                else if (lifeTimer >= 0.25f && collider != null)
                {
                    Destroy(collider);
                }
            }
            else
            {
                base.FixedUpdate();
            }
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        if (exploded)
        {
            var o = c.GetComponent<Obstacle>();

            if (o != null && !o.indestructable)
            {
                o.SmartbombDie();
                return;
            }

            var t = c.GetComponent<Target>();

            if (t != null)
            {
                t.SmartbombDie();
                return;
            }
        }
        else
        {
            var character = c.GetComponent<Character>();

            if (character != null)
            {
                exploded = true;

                for (int k = 0; k < gfx.Length; k++)
                {
                    gfx[k].SetActive(false);
                }

                GameCamera.main.shakeForce = cameraShakeForce;

                collider.size = new Vector3(100f, 100f, 100f);

                explosion = Instantiate(explosionFX, transform.position, Quaternion.identity) as Transform;
            }
        }
    }

}
