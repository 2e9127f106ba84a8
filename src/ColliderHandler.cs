/*
 * Base for handlers that flash the robot's sprites while a hit lasts. Each update steps alpha
 * through a ten-call cycle. When the inherited stopwatch expires, it restores full opacity,
 * re-enables player control and animation, and unsubscribes. Flashing only changes alpha after a
 * subclass has marked the hit as hurting through setHurt.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ColliderHandler : ObstacleInteraction
{
	private const int FIVE = 5;
	private const int TEN = 10;
	private const float ONE = 1f;
	private const float ZERO_FOUR = 0.4f;

	private readonly PlayerObstacleInteractionController playerController;
	private readonly PlayerAnimator playerAnimator;
	private float stopwatch;
	private readonly List<SpriteRenderer> robotElementsRenderer;
	private int counter;
	private bool hurt;

	protected ColliderHandler(PlayerObstacleInteractionController playerController, PlayerAnimator playerAnimator)
	{
		robotElementsRenderer = playerController.getRobotElementsRenderer();
		this.playerController = playerController;
		this.playerAnimator = playerAnimator;
	}

	protected override void onUpdate()
	{
		flashPlayer();
		if (onStopwatch())
		{
			setAlphaOnPlayerComponent(ONE);
			playerController.setEnable(true);
			playerAnimator.setEnable(true);
			removeFromDelegate();
		}
	}

	protected void setHurt(bool hurt)
	{
		this.hurt = hurt;
	}

	private void flashPlayer()
	{
		counter++;
		// Calls 5 and 10 set alpha to 0.4 and then back to 1, so the sprites stay dim for five of
		// every ten updates.
		switch (counter)
		{
			case FIVE: setAlphaOnPlayerComponent(ZERO_FOUR); break;
			case TEN: setAlphaOnPlayerComponent(ONE); counter = 0; break;
		}
	}

	public void setAlphaOnPlayerComponent(float alpha)
	{
		if (hurt)
		{
			for (int i = 0; i < robotElementsRenderer.Count; i++)
			{
				ColorChanger.setAlpha(robotElementsRenderer[i], alpha);
			}
		}
	}
}
