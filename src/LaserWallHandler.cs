/*
 * Handles touching a laser wall: the player is frozen in the shock pose for 2 s and damaged, and
 * the base class restores control afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserWallHandler : ColliderHandler
{
	public LaserWallHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator) : base(playerController, playerAnimator)
	{
		playerController.setEnable(false);
		playerAnimator.setEnable(false);

		float damage = damageMap[collision.gameObject.name];
		playerLive.damageOnCollision(damage, Vector2.zero);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.SHOCK);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.SHOCK);
		// Setting a component's tag changes its GameObject's tag, so the whole wall object becomes
		// a "disabledObstacle".
		collision.tag = "disabledObstacle";
		inertiaTime = 2f;
	}
}
