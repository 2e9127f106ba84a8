/*
 * Handles being hit by a rocket. The rocket is deactivated, the player's rocket particle effect is
 * restarted, and a strong backward push is applied if the player is active. The player is then
 * frozen in the collision pose and damaged by the name-mapped amount. After 0.075 s, control and
 * animation return and the handler unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RocketHandler : ObstacleInteraction
{
	private PlayerObstacleInteractionController playerController;
	private PlayerAnimator playerAnimator;

	public RocketHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator)
	{
		collision.gameObject.SetActive(false);

		GameObject rocketObject = playerController.getPlayer().transform.Find("rocketParticle").gameObject;
		// Turning it off before on forces a new enable cycle even if the previous effect is still
		// active.
		rocketObject.SetActive(false);
		rocketObject.SetActive(true);

		PlayerCollidersEvents.instance.StartCoroutine(CoroutineUtils.isActiveAfterTime(rocketObject, 2f, false));
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;

		GameObject player = GameController.getInstance.getPlayer();
		if (player.activeSelf)
		{
			player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, -10));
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
