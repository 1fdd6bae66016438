/*
 * An enemy fish that takes damage from horns, wrecking-ball pilot fish, player bullets and
 * explosions, and dies in a way that depends on what killed it. Damage starts a cooldown during
 * which the sprite flickers and further hits are ignored. Every death shows a point display and
 * adds to the health pickup spawner's emit scalar and to the kill score, scaled by
 * PilotFish.fishMultiplier.
 */
using UnityEngine;

public class Target : LevelObject
{
    private float damageCooldownTimer;
    /// <summary>
    /// Shared by every Target and by CuttableGib, and loaded once from Resources by the first
    /// Target to wake.
    /// </summary>
    public static Transform pointDisplayPrefab;

    public Transform sawFX, explosion, smartbombExplosion, skewerFx;

    public Renderer sprite, shield;

    public Transform[] FX;

    public int value = 5, health = 1;

    public float damageCooldown = 1;

    public string fishType = "unset";

    public Transform[] slicePieces = new Transform[0], sawGibs = new Transform[0];

    public Vector3 explosionScale = Vector3.one;

    public float healthPickupScalarChange = 0.00005f;

    public void Awake()
    {
        if (pointDisplayPrefab == null)
        {
            pointDisplayPrefab = Resources.Load<Transform>("PointDisplay");
        }
    }

    /// <summary>
    /// A death without kill statistics or a horn-specific effect, used by smart bombs and
    /// explosions.
    /// </summary>
    public void QuietDie()
    {
        (Instantiate(pointDisplayPrefab, transform.position + new Vector3(0f, 1f, -2f), Quaternion.identity) as Transform).GetComponent<TMPro.TextMeshPro>().text = value.ToString();
        
        // Only the bonus above the base value is stored here: value 5 with multiplier 2 gives 5
        // here and adds 10 to the kill score.
        PilotFish.pointsJustEarned = Mathf.Round(value * PilotFish.fishMultiplier - value);

        Game.instance.healthPowerupSpawner.emitScalar += healthPickupScalarChange;

        // Destroy takes effect at the end of the frame, so the score line after it still runs.
        Destroy(gameObject);

        Game.instance.killScore += (int)Mathf.Floor(value * PilotFish.fishMultiplier);
    }

    public void SmartbombDie()
    {
        Instantiate(smartbombExplosion, transform.position, Quaternion.identity);

        QuietDie();
    }

    /// <summary>
    /// The source is either a Horn, which picks the death effect, or a string naming another cause
    /// for the achievement record.
    /// </summary>
    public void Die(object source)
    {
        Achievements.levelData.fishKills++;

        var horn = source as Horn;

        if (horn != null)
        {
            Achievements.FishKill(horn.type.ToString(), fishType);
            
            switch (horn.type)
            {
                // A skewered fish is not destroyed: it stops colliding, moving and shooting, and
                // is attached to the horn's parent 0.5 units right of its horn position, with a
                // random roll.
                case HornType.Skewer:

                    if (skewerFx != null)
                    {
                        Instantiate(skewerFx, transform.position, Quaternion.identity);
                    }

                    GetComponent<Collider>().enabled = false;

                    transform.parent = horn.transform.parent;

                    transform.position = horn.transform.parent.GetComponent<Character>().hornPosition.position + Vector3.right * 0.5f;

                    enabled = false;

                    var emitter = gameObject.GetComponent<BulletEmitter>();

                    if (emitter)
                    {
                        emitter.enabled = false;
                    }

                    Destroy(GetComponent<Rigidbody>());

                    movement = Vector3.zero;

                    transform.rotation = Quaternion.Euler(0, 0, Random.value * 360);
                    // Recorded in the horn's fishSkewered list.
                    horn.fishSkewered.Add(this);

                    foreach (var fx in FX)
                    {
                        if (fx != null)
                        {
                            Destroy(fx.gameObject);
                        }
                    }

                    break;
                case HornType.Explosive:
                case HornType.Gun:
                    (Instantiate(explosion, transform.position, Quaternion.identity) as Transform).GetComponent<Explosion>().movement = movement;

                    // Every case but Skewer falls through to default, which destroys the fish.
                    goto default;

                case HornType.Katana:
                case HornType.SuperKatana:
                    foreach (var p in slicePieces)
                    {
                        (Instantiate(p, transform.position + Random.insideUnitSphere * 0.5f, Quaternion.identity) as Transform).GetComponent<Rigidbody>().AddForce(
                            Random.insideUnitSphere * 2f + Vector3.left * 5f, ForceMode.VelocityChange
                        );
                    }

                    goto default;

                case HornType.Saw:

                    if (sawFX != null)
                    {
                        Instantiate(sawFX, transform.position + Random.insideUnitSphere + Vector3.left * 0.25f, Quaternion.identity);
                    }

                    if (sawGibs.Length > 0)
                    {
                        foreach (var p in sawGibs)
                        {
                            (Instantiate(p, transform.position + Random.insideUnitSphere * 0.5f, Quaternion.identity) as Transform).GetComponent<Rigidbody>().AddForce(Random.insideUnitSphere * 10f + Vector3.left * 5f, ForceMode.VelocityChange);
                        }
                    }

                    goto default;

                default:
                    Destroy(gameObject);
                    break;
            }
        }
        else
        {
            // Any other source records the kill only when it is a string, then always spawns the
            // explosion at explosionScale and destroys the fish.
            var sourceName = source as string;

            if (sourceName != null)
            {
                Achievements.FishKill(sourceName, fishType);
            }
            (Instantiate(explosion, transform.position, Quaternion.identity) as Transform).localScale = explosionScale;

            Destroy(gameObject);
        }

        // Reached by all deaths, skewers included, and the point display here is tinted green.
        var display = (Instantiate(pointDisplayPrefab, transform.position + new Vector3(0f, 1f, -2f), Quaternion.identity) as Transform).GetComponent<TMPro.TextMeshPro>();
        display.text = value.ToString();
        display.color = Color.green;

        Game.instance.healthPowerupSpawner.emitScalar += healthPickupScalarChange;

        Game.instance.killScore += (int)Mathf.Floor(value * PilotFish.fishMultiplier);
        PilotFish.pointsJustEarned = Mathf.Round(value * PilotFish.fishMultiplier - value);
    }

    public override void Update()
    {
        base.Update();

        // The timer keeps falling below zero, and only its sign matters to Damage and the
        // explosion check.
        damageCooldownTimer -= Time.deltaTime;

        if (damageCooldownTimer > 0)
        {
            // Toggling every frame makes the sprite blink while the cooldown lasts.
            sprite.enabled = !sprite.enabled;
        }
        else
        {
            sprite.enabled = true;
        }
    }

    public void Damage(object source)
    {

        // A target at zero health has died already and takes no more damage.
        if (damageCooldownTimer <= 0 && health > 0)
        {
            var horn = source as Horn;

            // Non-horn damage, from wrecking balls and bullets, always costs one health, while a
            // horn costs its damage value, so a strong horn can kill in one hit.
            if (horn == null)
            {
                health--;
            }
            else
            {
                health -= horn.damage;
            }

            if (health <= 0)
            {
                Die(source);
            }
            else
            {
                // The shield drops once health is 1; shielded targets ignore player bullets,
                // yet the bullet is still consumed.
                if (health < 2 && shield != null)
                {
                    shield.enabled = false;
                }

                // The cooldown starts only if the target survives.
                damageCooldownTimer = damageCooldown;
            }
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        // The checks below are independent, so one collider can reach more than one of them, but
        // the death or cooldown caused by the first hit blocks the rest.
        var horn = c.gameObject.GetComponent<Horn>();

        if (horn != null)
        {
            Damage(horn);
        }

        var pilotFish = c.gameObject.GetComponent<PilotFish>();

        if (pilotFish != null && pilotFish.type == PilotFishType.WreckingBall)
        {
            Damage("wreckingball");
        }

        var bullet = c.gameObject.GetComponent<Bullet>();

        if (bullet != null && bullet.source == BulletSource.Player)
        {
            if (shield == null || !shield.enabled)
            {
                Damage("bullet");
            }

            Destroy(bullet.gameObject);
        }

        // Explosions on layer 13 cost one health and use QuietDie, so they record no kill
        // statistics.
        if (c.gameObject.layer == 13)
        {
            var explosion = c.GetComponent<Explosion>();

            if (explosion != null && damageCooldownTimer <= 0 && health > 0)
            {
                health--;

                if (health <= 0)
                {
                    QuietDie();
                }
                else
                {
                    if (health < 2 && shield != null)
                    {
                        shield.enabled = false;
                    }

                    damageCooldownTimer = damageCooldown;
                }

            }
        }
    }

}
