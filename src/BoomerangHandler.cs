/*
 * Handles the player hitting a boomerang obstacle. It detaches the obstacle's two child parts so
 * they fly off under their own physics, knocks the player back, and freezes control and animation
 * in the collision pose. It also applies damage looked up by the obstacle's name. The base class
 * then calls onUpdate each tick until the 0.075 s stopwatch expires; at that point control and
 * animation are restored and the handler unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoomerangHandler : ObstacleInteraction
{
	private PlayerObstacleInteractionController playerController;
	private PlayerAnimator playerAnimator;

	public BoomerangHandler(Collider2D collision, PlayerObstacleInteractionController playerController, IDictionary<string, float> damageMap, PlayerLive playerLive, PlayerAnimator playerAnimator)
	{
		init(collision.transform);
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;
		GameController.getInstance.getPlayer().GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, -10));
		playerController.setEnable(false);
		playerAnimator.setEnable(false);
		playerAnimator.setAnimStateAir(PlayerAnimator.AnimState.COLLISION);
		playerAnimator.setAnimStateGround(PlayerAnimator.AnimState.COLLISION);

		// The obstacle's name must be a key in damageMap, or the indexer throws.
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

	private void init(Transform boomerang)
	{
		Transform boomerang1 = boomerang.Find("boomerang1");
		Transform boomerang2 = boomerang.Find("boomerang2");

		if (boomerang1 != null)
		{
			// Detaching first lets each part move freely instead of following the obstacle's
			// transform, and each part is then given its own force and spin.
			boomerang1.SetParent(null);
			Rigidbody2D rigidbody2D = boomerang1.gameObject.AddComponent<Rigidbody2D>();
			rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
			rigidbody2D.AddForce(new Vector2(40, 150));
			rigidbody2D.AddTorque(300);
		}

		if (boomerang2 != null)
		{
			boomerang2.SetParent(null);
			Rigidbody2D rigidbody2D = boomerang2.gameObject.AddComponent<Rigidbody2D>();
			rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
			rigidbody2D.AddForce(new Vector2(20, 50));
			rigidbody2D.AddTorque(-200);
		}
	}
}
