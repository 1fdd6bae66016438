// Stand-in for the engine's old standard-assets touch joystick (Joystick): it catches a touch
// inside its GUITexture's pixelInset and gives that touch's offset from the rect's centre.
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
	/// <summary>From -1 to 1 on each axis; zero while no touch is held.</summary>
	public Vector2 position;

	GUITexture gui;
	Rect area;
	int finger = -1;

	void Awake()
	{
		gui = GetComponent<GUITexture>();
		MoveToMatchGUITexture();
	}

	/// <summary>Re-reads the rect after its GUITexture has moved.</summary>
	public void MoveToMatchGUITexture()
	{
		area = gui.pixelInset;
	}

	void Update()
	{
		Touch[] touches = Input.touches;
		Touch? held = null;
		foreach (Touch t in touches)
		{
			if (t.fingerId == finger || (finger < 0 && area.Contains(t.position))) { held = t; break; }
		}
		if (!held.HasValue)
		{
			finger = -1;
			position = Vector2.zero;
			return;
		}
		finger = held.Value.fingerId;
		Vector2 offset = held.Value.position - area.center;
		position = new Vector2(Mathf.Clamp(offset.x / (area.width / 2), -1f, 1f), Mathf.Clamp(offset.y / (area.height / 2), -1f, 1f));
	}
}
