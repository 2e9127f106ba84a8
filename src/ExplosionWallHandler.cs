/*
 * Handles hitting an explosive wall. The wall and its box collider are deactivated, the player's
 * rocket particle effect is restarted, and the player is pushed back if active. The player is then
 * frozen in the collision pose and damaged by the name-mapped amount. After 0.075 s of stopwatch
 * time, control and animation return and the handler leaves the update delegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionWallHandler : ObstacleInteraction
{
	private PlayerObstacleInteractionController playerController;
	private PlayerAnimator playerAnimator;

	public ExplosionWallHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator)
	{
		collision.gameObject.SetActive(false);
		collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;

		GameObject rocketObject = playerController.getPlayer().transform.Find("rocketParticle").gameObject;
		// Switching it off before on guarantees a fresh enable cycle even if the effect is still
		// active from an earlier hit.
		rocketObject.SetActive(false);
		rocketObject.SetActive(true);

		PlayerCollidersEvents.instance.StartCoroutine(CoroutineUtils.isActiveAfterTime(rocketObject, 2f, false));
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;
		GameObject player = GameController.getInstance.getPlayer();
		if (player.activeSelf)
		{
			player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-70, -10));
		}

		playerController.setEnable(false);
		playerAnimator.setEnable(false);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.COLLISION);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.COLLISION);

		float damage = damageMap[collision.gameObject.name];
		playerLive.damageOnCollision(damage, Vector2.zero);
		inertiaTime = 0.075f;
	}

	protected override void onUpdate()
	{
		if (onStopwatch())
		{
			playerAnimator.setEnable(true);
			playerController.setEnable(true);
			removeFromDelegate();
		}
	}
}
