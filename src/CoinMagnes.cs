/*
 * Runs the coin magnet power-up. onPowerUp lights the magnet effect, collects the child image
 * transforms of every active coin and records the player's x. onUpdate then pulls any of those
 * images within 3 units toward the player. The effect ends once the player is more than 18 units
 * right of where it started, and past 12 units the power-up bar animation is started once as a
 * warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinMagnes : PowerUp
{
	private const float POWER_UP_ACTIVE_DISTANCE = 18f;

	private const float ONE = 1f;
	private const float THREE = 3f;
	private const float SEVEN = 7f;

	private readonly ComponentController componentController;
	private readonly Transform player;
	private readonly List<Transform> coins = new List<Transform>();

	private bool enable;
	private float powerUpPosition;

	public CoinMagnes(ComponentController componentController, Transform player, PowerUpBar powerUpBar) : base(powerUpBar)
	{
		this.componentController = componentController;
		this.player = player;
		powerUpEnum = PowerUpBar.PowerUpEnum.MAGNES;
	}

	public override void onUpdate()
	{
		if (enable)
		{
			Vector3 playerPosition = player.transform.position;
			if (playerPosition.x - powerUpPosition > POWER_UP_ACTIVE_DISTANCE)
			{
				GameController.getInstance.getGameAreaObjects().playerPubilcComponents.coinMagnesLight.SetActive(false);
				powerUpBar.disablePowerUp(powerUpEnum);
				enable = false;
				triggerAnimationOnce = false;
				powerUpBar.turnOffAnimation(powerUpEnum);
			}
			else if (!triggerAnimationOnce && playerPosition.x - powerUpPosition > POWER_UP_ACTIVE_DISTANCE - POWER_UP_ACTIVE_DISTANCE / 3f)
			{
				triggerAnimationOnce = true;
				powerUpBar.turnOnAnimation(powerUpEnum);
			}

			for (int i = 0; i < coins.Count; i++)
			{
				float distance = Vector2.Distance(playerPosition, coins[i].position);

				if (distance < THREE)
				{
					float slow = ONE;
					// Inside 1 unit the pull speeds up: a distance of 0.6 gives slow 0.2 and a
					// Lerp factor of deltaTime*35. A distance of exactly zero keeps slow at 1 so
					// nothing is divided by zero.
					if (distance < ONE && distance != 0)
					{
						slow = distance / THREE;
					}

					Vector3 position = Vector3.Lerp(coins[i].position, playerPosition, Time.deltaTime * SEVEN / slow);
					coins[i].position = position;
				}
			}
		}
	}

	public override void onPowerUp(GameObject powerUp)
	{
		GameController.getInstance.getGameAreaObjects().playerPubilcComponents.coinMagnesLight.SetActive(true);
		powerUpBar.enablePowerUp(powerUpEnum);
		List<Coin> activeCoins = componentController.getActiveCoins();
		for (int i = 0; i < activeCoins.Count; i++)
		{
			Transform[] images = activeCoins[i].getComponent().GetComponentsInChildren<Transform>();
			// Index 0 is the coin's own transform, so only its children are gathered, and the
			// Contains check stops repeated activations from adding an image twice.
			for (int j = 1; j < images.Length; j++)
			{
				if (!coins.Contains(images[j]))
				{
					coins.Add(images[j]);
				}
			}
		}

		powerUpPosition = player.transform.position.x;
		enable = true;
	}
}
