/*
 * Handles landing on a glue platform. Control and animation are frozen in the glue pose, and
 * horizontal velocity is zeroed while vertical motion is kept. Damage from the name map is applied
 * and the player's glue particle is switched on. After 0.2 s, control and animation are re-enabled
 * and the handler unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GluePlatformHandler : ObstacleInteraction
{
	private PlayerObstacleInteractionController playerController;
	private PlayerAnimator playerAnimator;
	private GameObject player;
	private GameObject glue;

	public GluePlatformHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator)
	{
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;
		playerController.setEnable(false);
		playerAnimator.setEnable(false);
		player = playerController.getPlayer();

		float damage = damageMap[collision.gameObject.name];
		playerLive.damageOnCollision(damage, Vector2.zero);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.GLUE);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.GLUE);
		inertiaTime = 0.2f;
		playerController.getPlayerRigidbody().velocity = new Vector2(0, playerController.getPlayerRigidbody().velocity.y);
		init();
	}

	protected override void onUpdate()
	{
		if (onStopwatch())
		{
			playerController.setEnable(true);
			playerAnimator.setEnable(true);
			removeFromDelegate();
		}
	}

	private void init()
	{
		GameObject glueParticle = player.transform.Find("glueParticle").gameObject;
		glueParticle.SetActive(true);
		if (glueParticle != null)
		{
			// The coroutine runs on PlayerCollidersEvents.instance because StartCoroutine belongs
			// to MonoBehaviour, and this class is not one.
			PlayerCollidersEvents.instance.
				StartCoroutine(CoroutineUtils.isActiveAfterTime(glueParticle, 2f, false));
		}
	}
}
