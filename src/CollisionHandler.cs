/*
 * Handles a solid collision: unlisted obstacles deal a default 0.1 damage, and only a hit that
 * damageOnCollision reports as hurting makes the sprites flash.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionHandler : ColliderHandler
{
	public CollisionHandler(Collision2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator) : base(playerController, playerAnimator)
	{
		float damage = damageMap.ContainsKey(collision.gameObject.name) ? damageMap[collision.gameObject.name] : 0.1f;
		bool hurt = playerLive.damageOnCollision(damage, collision.relativeVelocity);
		setHurt(hurt);

		// Below 0.5 relative x speed the player is held for 0.6 s in the collision pose; otherwise
		// the hold is only 0.1 s and the animation is left unchanged.
		if (collision.relativeVelocity.x < 0.5f)
		{
			inertiaTime = 0.6f;
			playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.COLLISION);
			playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.COLLISION);
		}
		else
		{
			inertiaTime = 0.1f;
		}
	}
}
