/*
 * Keeps an object's world-space scale near a target size whatever its parent's scale is, and runs
 * in the editor as well as in play mode. A named size family from the static table can supply the
 * target. An optional influence passes on part of the parent's growth since the parent was
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FixedLossyScale : MonoBehaviour {
	
	public Vector3 target = Vector3.one;
	
	public string sizeFamily = "none";
	
	public float parentSizeInfluence;
	
	static public Dictionary<string, float> sizes;
	
	[System.NonSerialized]
	private Vector3 initialParentScale = Vector3.zero;
	
	[System.NonSerialized]
	private float initialMagnitude = 0.0f;

	[System.NonSerialized]
	private Transform parent = null;
	
	static public bool loaded = Load();

	static public bool Load(){
		sizes = new Dictionary<string, float>();
		
		//Nav Item
		sizes["button"] = 0.15f;
		sizes["header"] = 0.35f;

		return true;
	}
	
	static public float GetSize(string family){
		if(sizes.ContainsKey(family)){
			return sizes[family];
		}
		return 1.0f;
	}
	
	// Use this for initialization
	void Start () {
		if(sizes == null){
			Load();
		}
	
		if(sizes.ContainsKey(sizeFamily)){
			target = GetSize(sizeFamily) * Vector3.one;
		}
		
		if(transform.parent != null){
			parent = transform.parent;
			initialParentScale = transform.parent.lossyScale;
			initialMagnitude = initialParentScale.magnitude;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transform.parent != parent){
			if(transform.parent == null){
				initialMagnitude = -1.0f;
				initialParentScale = Vector3.zero;
			}else{
				initialParentScale = transform.parent.lossyScale;
				initialMagnitude = initialParentScale.magnitude;
			}
			parent = transform.parent;
		}
		
		Vector3 scale = target;
		
		if(transform.parent != null){
			Vector3 parentScale = transform.parent.lossyScale;
			// Dividing by the parent's lossy scale on each axis cancels it, so a target of 1 under
			// a parent scaled 2 gives a local scale of 0.5.
			scale.x = target.x / parentScale.x;
			scale.y = target.y / parentScale.y;
			scale.z = target.z / parentScale.z;
			
			if(parentSizeInfluence > 0.0f){
				
				float mag = parentScale.magnitude;
				// Multiplies by one plus the parent's relative change in magnitude times the
				// influence: an initial magnitude of 2, now 3, with influence 0.5 gives 1 + 0.5 ×
				// 0.5 = 1.25.
				scale = scale * (1 + (((mag - initialMagnitude)/initialMagnitude) * parentSizeInfluence));
				
			}
		}
		
		transform.localScale = scale;

	}
}
