/*
 * Handles an electric shock: the player is frozen in the shock pose for 2.5 s and damaged, and
 * then the base class restores control.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShockHandler : ColliderHandler
{
	public ShockHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator) : base(playerController, playerAnimator)
	{
		playerController.setEnable(false);
		playerAnimator.setEnable(false);

		float damage = damageMap[collision.gameObject.name];
		playerLive.damageOnCollision(damage, Vector2.zero);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.SHOCK);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.SHOCK);
		inertiaTime = 2.5f;
		// Disabling the obstacle's box collider takes it out of any further collisions with the
		// player.
		collision.GetComponent<BoxCollider2D>().enabled = false;
	}
}
