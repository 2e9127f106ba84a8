/*
 * Handles touching fire: control and animation are frozen in the fire pose, and damage from the
 * name map is applied. The controller's onFireEnter and onFireExit hooks bracket the whole effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireHandler : ObstacleInteraction
{
	private PlayerObstacleInteractionController playerController;
	private PlayerAnimator playerAnimator;

	public FireHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator)
	{
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;
		playerController.setEnable(false);
		playerAnimator.setEnable(false);
		playerController.onFireEnter();

		float damage = damageMap[collision.gameObject.name];
		playerLive.damageOnCollision(damage, Vector2.zero);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.FIRE);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.FIRE);
		// The 1.5 s hold keeps the fire state running until the stopwatch fires, and onFireExit is
		// called before control is re-enabled.
		inertiaTime = 1.5f;
	}

	protected override void onUpdate()
	{
		if (onStopwatch())
		{
			playerController.onFireExit();
			playerAnimator.setEnable(true);
			playerController.setEnable(true);
			removeFromDelegate();
		}
	}
}
