/*
 * A level object holding damage and hp values for subclasses. When shootable, it loses one hp per
 * player bullet and dies at zero, counting a gun kill. SmartbombDie replaces it with its smartbomb
 * explosion.
 */
using DG.Tweening;
using DoozyUI;
using UnityEngine;

public class Obstacle : LevelObject
{
    public int damage = 1;
    public int hp = 10;
    public bool instantKill;
    public bool shootable;
    public Transform smartbombExplosion;

    public void SmartbombDie()
    {
        Instantiate(this.smartbombExplosion, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if (this.shootable)
        {
            Bullet b = c.GetComponent<Bullet>();

            if (b != null && b.source == BulletSource.Player)
            {
                // The default hp of 10 takes ten player bullets.
                this.hp--;

                if (this.hp <= 0)
                {
                    Achievements.data.mineGunKills++;
                    this.Die();
                }

                // The bullet is destroyed on every player hit, whether or not the obstacle dies.
                Destroy(b.gameObject);
            }
        }
    }
}
