/*
 * Component whose Awake does nothing, so its object stays as it is.
 */
using UnityEngine;

public class ActivateOnAndroid : MonoBehaviour
{

	public void Awake()
	{
	}
}
