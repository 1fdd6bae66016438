/*
 * Each frame, shows the player's health and shield as icons. Health icons are shown up to the
 * maximum health and tinted by whether that point is currently filled. The shield icon appears
 * only for a shield pilot fish and is tinted by whether its recharge has finished.
 */
using UnityEngine;

public class HealthDisplay : MonoBehaviour
{
	private Character player;

	public Transform[] hps;
	public Transform shield;
	public Color enabledColor = Color.gray;
	public Color disabledColor = new Color(0.25f, 0.25f, 0.25f);

	private static string[] colorTypes = { "_Emission", "_Color", "_TintColor" };

	private void Update ()
	{
		// When the game instance is gone, the last fetched player is kept.
		if(Game.instance != null)
		{
			player = Game.instance.player;
		}
		if(player == null)
		{
			return;
		}
		// Example with max_health 3, health 2 and five icons: icons 0 and 1 get enabledColor, icon
		// 2 gets disabledColor, and icons 3 and 4 are hidden.
		for (var i = 0; i < hps.Length; i++)
		{
			if(player.max_health <= i)
			{
				hps[i].gameObject.SetActive(false);
				continue;
			}
			hps[i].gameObject.SetActive(true);
			SetColor(hps[i], player.health > i ? enabledColor : disabledColor);
		}

		if(player.pilotFish.type != PilotFishType.Shield)
		{
			shield.gameObject.SetActive(false);
		}
		else
		{
			shield.gameObject.SetActive(true);
			SetColor(shield, player.pilotFish.shieldRechargeTimer <= 0 ? enabledColor : disabledColor);
		}
	}

	/// <summary>
	/// Writes the color under all three shader property names on every renderer under the
	/// transform, so the icon takes the tint whichever name its shader reads.
	/// </summary>
	private static void SetColor(Transform t, Color c)
	{
		foreach(var channel in colorTypes)
		{
			SetColor(t, c, channel);
		}
	}

	private static void SetColor(Transform t, Color color, string channel)
	{
		var renderers = t.GetComponentsInChildren<Renderer>();

		foreach(var r in renderers)
		{
			r.material.SetColor(channel, color);
		}
	}
}
