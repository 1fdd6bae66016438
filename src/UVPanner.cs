/*
 * Scrolls a renderer's main texture offset at a constant rate and wraps each axis back into the
 * range 0 to 1.
 */
using UnityEngine;

public class UVPanner : MonoBehaviour {
	public Vector2 amount = Vector2.zero;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {

		// Advances by amount scaled by frame time, so amount is measured in offset units per
		// second.
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",GetComponent<Renderer>().material.GetTextureOffset("_MainTex") + amount * Time.deltaTime);


		// Each axis is corrected by a single add or subtract of 1 per frame: an x of 1.03 becomes
		// 0.03, and an x of -0.02 becomes 0.98.
		if(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x >= 1.0f){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x - 1.0f,GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y));
		}else if(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x < 0.0f){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x + 1.0f,GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y));
		}

		// The y axis is wrapped on its own and reads back the offset just written for x.
		if(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y >= 1.0f){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x ,GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y - 1.0f));
		}else if(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y < 0.0f){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x,GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y + 1.0f));
		}
	}
}
