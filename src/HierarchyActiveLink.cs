/*
 * Watches a reference object's activeInHierarchy and, only on frames where it changed, sets every
 * slave object's active state to match.
 */
using UnityEngine;

public class HierarchyActiveLink : MonoBehaviour
{
	private void Start()
	{
		// The baseline is taken in Start, so a state that is already set causes no copy on the
		// first frame.
		this.prevActive = this.reference.activeInHierarchy;
	}

	private void Update()
	{
		if (this.prevActive != this.reference.activeInHierarchy)
		{
			print("updating active state of slaves");
			for (int i = 0; i < this.slave.Length; i++)
			{
				this.slave[i].SetActive(this.reference.activeInHierarchy);
			}
		}
		this.prevActive = this.reference.activeInHierarchy;
	}

	public GameObject reference;

	public GameObject[] slave;

	private bool prevActive;
}
