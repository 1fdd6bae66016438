/*
 * Destroys its own GameObject as soon as it wakes, so the object never stays in the running scene.
 */
using UnityEngine;

public class ActivateOnIOS : MonoBehaviour
{

	public void Awake()
	{
		Destroy(gameObject);
	}
}
