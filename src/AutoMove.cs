using UnityEngine;

public class AutoMove : MonoBehaviour
{
	public Vector3 movement;
	
	// Update is called once per frame
	void Update ()
	{
		// Moves in local space at movement units per second, so it follows the object's rotation.
		transform.Translate(movement * Time.deltaTime);
	}
}
