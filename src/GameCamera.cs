using UnityEngine;

/// <summary>
/// The level's camera. Objects stay alive inside screenBounds, the world-space area around the
/// camera; explosions set shakeForce, which shakes the camera and dies down.
/// </summary>
public class GameCamera : MonoBehaviour
{
	public static GameCamera main;

	[Tooltip("Size of the area around the camera in which objects stay alive")]
	public Vector2 boundsSize = new Vector2(80f, 50f);

	public float shakeForce;

	[Tooltip("Shake force lost per second")]
	public float shakeDamping = 5f;

	public Rect screenBounds;

	private Vector3 restPosition;

	public void Awake()
	{
		main = this;
		restPosition = transform.position;
		screenBounds = new Rect(restPosition.x - boundsSize.x / 2f, restPosition.y - boundsSize.y / 2f, boundsSize.x, boundsSize.y);
	}

	public void Update()
	{
		shakeForce = Mathf.Max(0f, shakeForce - shakeDamping * Time.deltaTime);
		transform.position = restPosition + Random.insideUnitSphere * shakeForce * 0.1f;
	}
}
