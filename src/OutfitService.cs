/*
 * Keeps the robot player's outfit as one stored sprite per body part and copies those sprites onto
 * the player's SpriteRenderers. The constructor loads every sprite from three Resources folders,
 * finds the renderers by child name under the player, and takes their current sprites as the
 * starting outfit. initializeOutfit (saved shop selection) and updateOutfit (a shop button) change
 * only the stored sprites. lateUpdate then writes them to the renderers, with both arms sharing
 * one sprite and both legs sharing another.
 */
using UnityEngine;
using System.Collections.Generic;
using shop;
using System.Linq;
using UnityEngine.SceneManagement;

public class OutfitService {
	Transform player;
	SpriteRenderer bodyRenderer;
	SpriteRenderer armRenderer;
	SpriteRenderer arm2Renderer;
	SpriteRenderer headRenderer;
	SpriteRenderer jawsRenderer;
	SpriteRenderer eyesRenderer;
	SpriteRenderer legRenderer;
	SpriteRenderer leg2Renderer;
	SpriteRenderer hatRenderer;
	
	Sprite bodySprite;
	Sprite armSprite;
	Sprite headSprite;
	Sprite jawsSprite;
	Sprite eyesSprite;
	Sprite legSprite;
	Sprite hatSprite;
	
	/// <summary>
	/// Sprites from all three folders in load order; findSprite searches this list.
	/// </summary>
	List<Sprite> sprites = new List<Sprite>();
	
	/// <summary>
	/// Eyes applied when a full outfit has none. If several sprites are named "eyes_standard" the
	/// last one wins; if none is, this stays null.
	/// </summary>
	private Sprite standardEyes;

	public OutfitService (Transform player) {
		this.player = player;
		sprites = Resources.LoadAll<Sprite>("robot/hero1").ToList();
		sprites.AddRange(Resources.LoadAll<Sprite>("robot/hero2").ToList());
		sprites.AddRange(Resources.LoadAll<Sprite>("robot/hero3").ToList());
		
		foreach(Sprite spr in sprites) {
			if(spr.name.Equals("eyes_standard")) {
				standardEyes = spr;
			}
		}
		
		initPlayerPart();
	}

	/// <summary>
	/// Tries Find on go first, then asks each transform in the hierarchy, go included, for a direct
	/// child with that name, so a match at any depth is found. The first match in hierarchy order
	/// wins, and null is returned when there is none.
	/// </summary>
	private Transform findDeepChild(Transform go, string name) {
		Transform transform = go.Find(name);
		if (transform != null) {
			return transform;
		} else {
			Transform[] transforms = go.GetComponentsInChildren<Transform>();
			for(int i = 0; i < transforms.Length; i++) {
				transform = transforms[i].Find(name);

				if(transform != null) {
					return transform;
				}
			}
		}
		
		return null;
	}

	private void initPlayerPart() {
		// Every part name must exist under the player with a SpriteRenderer, or this chain throws.
		bodyRenderer = findDeepChild(player.transform, "body").GetComponent<SpriteRenderer>();
		armRenderer = findDeepChild(player.transform, "arm").GetComponent<SpriteRenderer>();
		arm2Renderer = findDeepChild(player.transform, "arm2").GetComponent<SpriteRenderer>();
		headRenderer = findDeepChild(player.transform, "head").GetComponent<SpriteRenderer>();
		jawsRenderer = findDeepChild(player.transform, "jaws").GetComponent<SpriteRenderer>();
		eyesRenderer = findDeepChild(player.transform, "eyes").GetComponent<SpriteRenderer>();
		legRenderer = findDeepChild(player.transform, "leg").GetComponent<SpriteRenderer>();
		leg2Renderer = findDeepChild(player.transform, "leg2").GetComponent<SpriteRenderer>();
		hatRenderer = findDeepChild(player.transform, "hat").GetComponent<SpriteRenderer>();
		
		// The prefab's own sprites become the defaults. arm2 and leg2 are not cached because
		// lateUpdate gives them the arm and leg sprites.
		bodySprite = bodyRenderer.sprite;
		armSprite = armRenderer.sprite;
		headSprite = headRenderer.sprite;
		jawsSprite = jawsRenderer.sprite;
		eyesSprite = eyesRenderer.sprite;
		legSprite = legRenderer.sprite;
		hatSprite = hatRenderer.sprite;
		
		makeHatTransparentInGameArea();
	}

	/// <summary>
	/// Only in the GameArea scene: a stored cap value of 0 hides the hat (alpha 0), and any other
	/// value draws it at alpha 0.65.
	/// </summary>
	private void makeHatTransparentInGameArea() {
		if(SceneManager.GetActiveScene().name.Equals("GameArea")) {
			if(PlayerPrefsManager.getRobotCap() == 0) {
				hatRenderer.color = fullTransparent;
			}else {
				hatRenderer.color = transparent;
			}
		}
	}
	
	public void initializeOutfit() {
		ShopResultPlayerPrefs shopResultPlayerPrefs = PlayerPrefsManager.getShopResult();

		foreach(ShopItemPlayerPrefs shopItemPlayerPrefs in shopResultPlayerPrefs.items) {
			if("SELECTED".Equals(shopItemPlayerPrefs.state)) {
				
				// A selected item's name must contain an underscore. For example, "HAT_X" selects
				// part "HAT" and sprite "hat_x". An unmatched sprite is skipped, and BELT or
				// unknown prefixes change nothing.
				string bodyPartName = shopItemPlayerPrefs.name.Substring(0, shopItemPlayerPrefs.name.IndexOf("_"));
				Sprite sprite = findSprite(shopItemPlayerPrefs.name.ToLower());
				
				if(sprite != null) {
					BodyPart bodyPart = getBodyPart(bodyPartName);
					
					switch(bodyPart) {
						case BodyPart.BODY: BodySprite = sprite; break;
						case BodyPart.HEAD: HeadSprite = sprite; break;
						case BodyPart.HAT: HatSprite = sprite; break;
						case BodyPart.EYES: EyesSprite = sprite; break;
						case BodyPart.JAWS: JawsSprite = sprite; break;
						case BodyPart.ARM: ArmSprite = sprite; break;
						case BodyPart.LEG: LegSprite = sprite; break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive name match; returns the first hit in load order, or null.
	/// </summary>
	private Sprite findSprite(string name) {
		foreach(Sprite sprite in sprites) {
			if(name.Equals(sprite.name)) {
				return sprite;
			}
		}

		return null;
	}

	private BodyPart getBodyPart(string name) {
		switch (name) {
			case "BODY": return BodyPart.BODY;
			case "HEAD": return BodyPart.HEAD;
			case "HAT": return BodyPart.HAT;
			case "EYES": return BodyPart.EYES;
			case "JAWS": return BodyPart.JAWS;
			case "ARM": return BodyPart.ARM;
			case "BELT": return BodyPart.BELT;
			case "LEG": return BodyPart.LEG;
			default: return BodyPart.COIN;
		}
	}
	
	/// <summary>
	/// Overwrites the renderers on every call, so other code that sets these sprites is undone by
	/// the stored outfit.
	/// </summary>
	public void lateUpdate() {
		bodyRenderer.sprite = bodySprite;
		armRenderer.sprite = armSprite;
		arm2Renderer.sprite = armSprite;
		headRenderer.sprite = headSprite;
		jawsRenderer.sprite = jawsSprite;
		eyesRenderer.sprite = eyesSprite;
		legRenderer.sprite = legSprite;
		leg2Renderer.sprite = legSprite;
		hatRenderer.sprite = hatSprite;
	}
	
	public Sprite BodySprite {
		get { return bodySprite; }
		set { this.bodySprite = value; }
	}
	
	public Sprite ArmSprite {
		get { return armSprite; }
		set { this.armSprite = value; }
	}
	
	public Sprite HeadSprite {
		get { return headSprite; }
		set { this.headSprite = value; }
	}
	
	public Sprite JawsSprite {
		get { return jawsSprite; }
		set { this.jawsSprite = value; }
	}
	
	public Sprite EyesSprite {
		get { return eyesSprite; }
		set { this.eyesSprite = value; }
	}
	
	public Sprite LegSprite {
		get { return legSprite; }
		set { this.legSprite = value; }
	}
	
	public Sprite HatSprite {
		get { return hatSprite; }
		set { this.hatSprite = value; }
	}
	
	public List<Sprite> Sprites {
		get { return sprites; }
	}
	
	/// <summary>
	/// A button with no image gives a null sprite, which clears that part.
	/// </summary>
	public void updateOutfit(ShopButton shopButton) {
		Sprite sprite = null;

		if(shopButton.Img != null) {
			sprite = shopButton.Img.sprite;
		}

		switch(shopButton.BodyPart) {
			case BodyPart.LEG: LegSprite = sprite; break;
			case BodyPart.ARM: ArmSprite = sprite; break;
			case BodyPart.BODY: BodySprite = sprite; break;
			case BodyPart.HEAD: HeadSprite = sprite; break;
			case BodyPart.JAWS: JawsSprite = sprite; break;
			case BodyPart.EYES: EyesSprite = sprite; break;
			case BodyPart.HAT: HatSprite = sprite; break;
			case BodyPart.FULL: {
				foreach(BodyPart bodyPart in shopButton.BodyPartToSprite.Keys) {
					setOutfitBodyPart(shopButton.BodyPartToSprite, bodyPart);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the part if the map has it. On every call the hat is cleared when the map lacks HAT,
	/// and the eyes reset to standardEyes when it lacks EYES. An empty map never reaches this
	/// method.
	/// </summary>
	private void setOutfitBodyPart(Dictionary<BodyPart, Sprite> bodyPartToSprite, BodyPart bodyPart) {
		if(bodyPartToSprite.ContainsKey(bodyPart)) {
			switch(bodyPart) {
				case BodyPart.LEG: LegSprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.ARM: ArmSprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.BODY: BodySprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.HEAD: HeadSprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.JAWS: JawsSprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.EYES: EyesSprite = bodyPartToSprite[bodyPart]; break;
				case BodyPart.HAT: HatSprite = bodyPartToSprite[bodyPart]; break;
			}
		}

		if(!bodyPartToSprite.ContainsKey(BodyPart.HAT)) {
			cleanHat();
		}

		if(!bodyPartToSprite.ContainsKey(BodyPart.EYES)) {
			EyesSprite = standardEyes;
		}
	}
	
	
	/// <summary>
	/// White tints change only alpha, so the sprite's own colours are kept.
	/// </summary>
	private Color transparent = new Color(1.0f, 1.0f, 1.0f, .65f);
	private Color fullTransparent = new Color(1.0f, 1.0f, 1.0f, 0);

	public void cleanHat() {
		this.HatSprite = null;
	}

}
