using UnityEngine;

public class EnforceScreenBounds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Removes the object on restart, or once its position leaves the camera's screen bounds.
		if(Game.restarting){
			Destroy(gameObject);
		}else if(!GameCamera.main.screenBounds.Contains(transform.position)){
			Destroy(gameObject);
		}
	}
}
