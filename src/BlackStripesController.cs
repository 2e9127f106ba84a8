/*
 * Letterboxes the view to a 16:9 frame when the game starts. Awake compares the screen's
 * width-to-height ratio with the ideal one. A narrower screen has the main camera's orthographic
 * size enlarged and gets black stripes above and below. Any other screen gets stripes left and
 * right. Each stripe is a new GameObject parented to the main camera, given the black sprite at a
 * high sorting order.
 */
using UnityEngine;

public class BlackStripesController : MonoBehaviour {

	public Sprite blackPixel;

	/// <summary>
	/// Width over height of a 1280x720 frame; the width and height constants below are that frame
	/// in units of 100 pixels.
	/// </summary>
	private const float IDEAL_RATIO = 1.777778f;
	private const float IDEAL_WIDTH = 12.8f;
	private const float IDEAL_HEIGHT = 7.2f;
	private const float INIT_CAMERA_SIZE = 3.6f;

	private float screenHeight;
	private float screenWidth;

	//dividing camera size between height and width
	private float cameraUnitPerPixelWidth;
	private float cameraUnitPerPixelHeight;

	private float pixelsToAddWidth;
	
	void Awake () {


		// The division by 100 cancels in the ratio, so currRatio is just Screen.width over
		// Screen.height.
		screenHeight = Screen.height/100f;
		screenWidth = Screen.width/100f;

		float currRatio = (float)screenWidth/(float)screenHeight;

		// Example at 1024x768: 1.333 is below 1.778, so this height would need about 1365 pixels
		// of width, 341 more than it has. The size then grows by 341 * orthographicSize / 1024, a
		// third of itself.
		if (currRatio < IDEAL_RATIO) 
		{
			cameraUnitPerPixelWidth = Camera.main.orthographicSize/Screen.width;

			pixelsToAddWidth = (IDEAL_RATIO * Screen.height) - (Screen.width);

			Camera.main.orthographicSize += pixelsToAddWidth*cameraUnitPerPixelWidth;

			drawStripesVertically ();

			return;
		}

		// A screen at exactly the ideal ratio also takes this path; its stripes then get a width
		// near zero.
		drawStripesHorizontally ();
	}

	void drawStripesVertically()
	{
		// Excess height in pixels over what the width needs at 16:9. At 1024x768 that is 768 - 576
		// = 192, and each stripe sits half of it, at 100 pixels per unit, beyond the fixed 3.6
		// half-height.
		float screenDifference = Screen.height - Screen.width / IDEAL_RATIO;

		GameObject topStripe = new GameObject("topStripe");
		GameObject bottomStripe = new GameObject("bottomStripe");

		addSprite (topStripe);
		addSprite (bottomStripe);
		topStripe.transform.SetParent (Camera.main.transform);
		bottomStripe.transform.SetParent (Camera.main.transform);
		UnityEngine.Debug.Log("Camera: " + Camera.main.orthographicSize);

		topStripe.transform.position = new Vector3 (0, INIT_CAMERA_SIZE + screenDifference / 200, 1);
		bottomStripe.transform.position = new Vector3 (0, -INIT_CAMERA_SIZE - screenDifference / 200, 1);
		topStripe.transform.localScale = new Vector3 (IDEAL_WIDTH * 100, screenDifference, 1);
		bottomStripe.transform.localScale = new Vector3 (IDEAL_WIDTH * 100, screenDifference, 1);


	}

	void drawStripesHorizontally()
	{
		// The screen width scaled to a 720-pixel height, where one unit is 100 pixels, and its
		// excess over the ideal 1280.
		float scaledWidth = Screen.width * IDEAL_HEIGHT * 100 / Screen.height;
		float screenDifference = scaledWidth - IDEAL_WIDTH * 100;

		GameObject leftStripe = new GameObject("leftStripe");
		GameObject rightStripe = new GameObject("rightStripe");
		addSprite (leftStripe);
		addSprite (rightStripe);
		leftStripe.transform.SetParent (Camera.main.transform);
		rightStripe.transform.SetParent (Camera.main.transform);

		// Example at 2560x1080: scaledWidth is about 1706.7, so the stripes sit at x of about
		// ±8.53 and are scaled 426.7 wide.
		leftStripe.transform.position = new Vector3 (-scaledWidth / 200f, 0, 1);
		rightStripe.transform.position = new Vector3 (scaledWidth / 200f, 0, 1);
		leftStripe.transform.localScale = new Vector3 (screenDifference, IDEAL_HEIGHT * 100, 1);
		rightStripe.transform.localScale = new Vector3 (screenDifference, IDEAL_HEIGHT * 100, 1);

	}

	void addSprite(GameObject stripe)
	{
		// Order 3000 draws the stripes over sprites in the same sorting layer that have a lower
		// order.
		SpriteRenderer stripeSRenderer = stripe.AddComponent<SpriteRenderer> ();
		stripeSRenderer.color = Color.black;
		stripeSRenderer.sprite = blackPixel;
		stripeSRenderer.sortingOrder = 3000;
    }
}
