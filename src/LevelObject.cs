/*
 * Base behaviour for moving level objects. Start randomises movement, frequency and oscillation
 * phase within the given variances. FixedUpdate moves and spins the object while the game is
 * neither paused nor the player dead. Update destroys it on a game restart, or when it leaves the
 * camera's screen bounds if enforceScreenBounds is set. For the Sin and Sawtooth styles the
 * vertical speed oscillates, with the randomised movement.y as its amplitude. Die and OnPlayerHit
 * are virtual hooks for subclasses.
 */
using System;
using DoozyUI;
using UnityEngine;

public enum MovementStyle
{
    Straight,
    Sin,
    Sawtooth
}

public class LevelObject : MonoBehaviour
{
    public MovementStyle verticalMovementStyle;

    public Vector3 movement = Vector3.zero;
    public Vector3 variance = Vector3.zero;
    public float frequency = 1.0f;
    public float frequencyVariance;
    public float rotationSpeed;
    public float rotationVariance;
    public bool indestructable;
    private float timer;
    public bool enforceScreenBounds = true;

    private float amplitude;

    public virtual void Start()
    {
        // Each axis is drawn uniformly from movement minus half the variance to movement plus
        // half; movement.x = -3 with variance.x = 2 gives a value between -4 and -2.
        movement = new Vector3(movement.x - variance.x / 2 + UnityEngine.Random.value * variance.x, movement.y - variance.y / 2 + UnityEngine.Random.value * variance.y, movement.z - variance.z / 2 + UnityEngine.Random.value * variance.z);
        amplitude = movement.y;
        frequency = frequency - frequencyVariance / 2 + UnityEngine.Random.value * frequencyVariance;
        // A random starting phase keeps objects spawned together from oscillating in step.
        timer = UnityEngine.Random.value * frequency;
    }

    public virtual void Update()
    {
        if (Game.restarting)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        else if (enforceScreenBounds && !GameCamera.main.screenBounds.Contains(transform.position))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void FixedUpdate()
    {
        if (!Game.paused && !Game.instance.player.dead)
        {
            if (verticalMovementStyle == MovementStyle.Sin)
            {
                // sin(pi * f * t / 2) repeats every 4 / f seconds, so frequency 1 gives a
                // four-second cycle.
                movement = new Vector3(movement.x, Mathf.Sin(Mathf.PI * frequency * 0.5f * timer) * amplitude, movement.z);
            }
            else if (verticalMovementStyle == MovementStyle.Sawtooth)
            {
                // Here frequency acts as a period: with 1.0 the object moves up at full amplitude
                // for 0.5 s, then down for 0.5 s.
                float _t = timer % frequency;
                if (_t < frequency / 2.0f)
                {
                    movement = new Vector3(movement.x, amplitude, movement.z);
                }
                else
                {
                    movement = new Vector3(movement.x, -amplitude, movement.z);
                }
            }
            // With a Rigidbody, MovePosition lets physics track the motion for collisions and
            // triggers; otherwise the transform moves directly.
            if (GetComponent<Rigidbody>() != null)
            {
                GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + movement * Time.fixedDeltaTime);
            }
            else
            {
                transform.position += movement * Time.fixedDeltaTime;
            }
            transform.Rotate(0, 0, rotationSpeed * Time.fixedDeltaTime);
            // The timer advances only while the object moves, so pauses do not shift its
            // oscillation phase.
            timer += Time.fixedDeltaTime;
        }
    }

    public virtual void Die()
    {
        if (!indestructable)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void OnPlayerHit()
    {
    }
}
