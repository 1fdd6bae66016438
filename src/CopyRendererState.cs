/*
 * Mirrors one renderer's enabled state each frame, onto another renderer or onto this object's own
 * renderer when none is set, and turns extra GameObjects on or off to match.
 */
using UnityEngine;

public class CopyRendererState : MonoBehaviour
{
	public Renderer copyMe;

	public Renderer copyTo;

	public GameObject[] additionalFX = new GameObject[0];

	public void Start()
	{
	}

	public void Update()
	{
		// When copyMe is unset, nothing is updated and the targets keep their last state.
		if (this.copyMe != null)
		{
			if (this.copyTo != null)
			{
				this.copyTo.enabled = this.copyMe.enabled;
			}
			else
			{
				base.GetComponent<Renderer>().enabled = this.copyMe.enabled;
			}
			for (int i = 0; i < this.additionalFX.Length; i++)
			{
				this.additionalFX[i].SetActive(this.copyMe.enabled);
			}
		}
	}
}
