using UnityEngine;

public class RandomDestruct : MonoBehaviour {
	public float chance = 0.3f;

	// Use this for initialization
	void Awake () {
		// Random.value lies in 0..1, so 0.3 removes about 30%. A chance of 0 never removes, and
		// one above 1 always does.
		if(Random.value < chance){
			Destroy(gameObject);
		}
	}
}
