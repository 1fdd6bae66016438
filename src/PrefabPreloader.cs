/*
 * Instantiates each listed prefab once, far from the scene and deactivated, and the static flag
 * makes later calls on any instance do nothing.
 */
using UnityEngine;

public class PrefabPreloader : MonoBehaviour 
{
    static bool cached = false;
    public Transform[] instantiateOnLoad = new Transform[0];

    public void PrecachePrefabs()
    {
        if (!cached)
        {
            foreach (var prefab in instantiateOnLoad)
            {
                Transform newObject = Instantiate(prefab, new Vector3(-100000f, -100000, -100000f), Quaternion.identity) as Transform;
                newObject.gameObject.SetActive(false);
            }

            cached = true;
        }
    }

}
