/*
 * Scrolls a background made of one static image and several tiled layers. The static image gets a
 * trigger collider tagged "flyarea" and is pushed to z 5; each call to onLateUpdate then keeps it
 * at the camera's x. Each layer becomes a ParallaxElement that sets a clone of itself beside it.
 * Each update shifts both tiles by the camera's movement times the layer's factor plus its own
 * speed, and moves whichever tile leaves the view to the far side of the other. Construction needs
 * Camera.main, and speeds and factors are matched to layers by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundParallax {
    private readonly List<ParallaxElement> parallaxElements;
    private readonly Transform cameraTransform;
    private readonly Transform backgroundTransform;
    private Vector3 backgroundPosition;
    private readonly int parallaxElementsCount;
    private bool parallaxElementChangePosition;

    private readonly List<float> parallaxSpeeds;
    private readonly List<float> parallaxFactors;

    public BackgroundParallax(IList<GameObject> parallaxElements, GameObject parallaxBackground, List<float> parallaxSpeeds, List<float> parallaxFactors) {
        // Stored before createParallaxElements runs, because it reads both lists.
        this.parallaxSpeeds = parallaxSpeeds;
        this.parallaxFactors = parallaxFactors;
        cameraTransform = Camera.main.transform;
        this.parallaxElements = createParallaxElements(parallaxElements);
        parallaxElementsCount = this.parallaxElements.Count;
        setColliderForParallaxBackground(parallaxBackground);
        backgroundTransform = parallaxBackground.transform;
        // Read after setColliderForParallaxBackground has set z to 5, so updateStaticElement keeps
        // that depth and the original y.
        backgroundPosition = parallaxBackground.transform.position;

        setupElements();
    }

    public void onLateUpdate() {
        updateStaticElement();
        updateDynamicElements();
    }

    private void setupElements() {
        for (int i = 0; i < parallaxElementsCount; i++) {
            parallaxElements[i].setup();
        }
    }

    private void updateStaticElement() {
        // Only x follows the camera; y and z stay as captured at construction.
        backgroundPosition.x = cameraTransform.position.x;
        backgroundTransform.position = backgroundPosition;
    }

    private void updateDynamicElements() {
        for (int i = 0; i < parallaxElementsCount; i++) {
            parallaxElements[i].updateSelf();
        }
    }

    private List<ParallaxElement> createParallaxElements(IList<GameObject> parallaxElementsGameObject) {
        List<ParallaxElement> parallaxElements = new List<ParallaxElement>();
        for(int i = 0; i < parallaxElementsGameObject.Count; i++) {
            // Element i uses speed i and factor i. A list shorter than the layer list throws
            // ArgumentOutOfRangeException here.
            ParallaxElement parallaxElement = new ParallaxElement(parallaxElementsGameObject[i], parallaxSpeeds[i], parallaxFactors[i]);
            parallaxElements.Add(parallaxElement);
        }
        return parallaxElements;
    }

    private void setColliderForParallaxBackground(GameObject parallaxBackground) {
        Sprite sprite = parallaxBackground.GetComponent<SpriteRenderer>().sprite;
        BoxCollider2D collider = parallaxBackground.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(sprite.bounds.size.x, sprite.bounds.size.y);
        collider.isTrigger = true;
        // Setting a component's tag sets the tag of its GameObject.
        collider.tag = "flyarea";
        parallaxBackground.transform.position = new Vector3(parallaxBackground.transform.position.x, parallaxBackground.transform.position.y, 5);
    }

    /// <summary>
    /// One scrolling layer drawn as two tiles of equal width side by side. transformToBeChanged is
    /// the tile to recycle next, and opositeTransform is the tile it gets placed against.
    /// idToBechanged is 1 when the tile to recycle is the original and -1 when it is the clone.
    /// </summary>
    public class ParallaxElement {
        private enum MoveDirection { LEFT, RIGHT };

        private readonly GameObject parallaxObject;
        private readonly float parallaxSpeed;
        private readonly float parallaxFactor;
        private GameObject clone;
        private SpriteRenderer parallaxObjectRenderer;
        private Camera mainCamera;
        private float extentsX;
        private int idToBechanged;
        private Transform transformToBeChanged;
        private Transform opositeTransform;
        private float previousX;
        private float screenWidth;
        private MoveDirection moveDirection;

        public ParallaxElement(GameObject parallaxObject, float parallaxSpeed, float parallaxFactor) {
            this.parallaxObject = parallaxObject;
            this.parallaxSpeed = parallaxSpeed;
            this.parallaxFactor = parallaxFactor;
        }

        public void updateSelf() {
            // Per-frame shift is the camera movement times parallaxFactor plus the layer's own
            // drift. With the camera moved 0.5, factor 0.4, speed 1 and deltaTime 0.02, both tiles
            // move 0.2 + 0.02 = 0.22.
            float newPosition = Time.deltaTime * parallaxSpeed;
            float currentX = mainCamera.transform.position.x;
            float deltaX = ((currentX - previousX) * parallaxFactor) + newPosition;
            int id = 1;

            parallaxObject.transform.Translate(deltaX, 0, 0);
            clone.transform.Translate(deltaX, 0, 0);
            // A still camera counts as moving against the layer's drift: left for a positive
            // speed, right for a negative one.
            if (currentX > previousX || (currentX == previousX && parallaxSpeed < 0)) {
                id = -1;
                // A change of direction swaps which tile gets recycled, because the tile about to
                // fall out of view is now on the other side.
                if (moveDirection == MoveDirection.LEFT) {
                    moveDirection = MoveDirection.RIGHT;
                    swapReferences(idToBechanged);
                }
            } else {
                id = 1;
                if (moveDirection == MoveDirection.RIGHT) {
                    moveDirection = MoveDirection.LEFT;
                    swapReferences(idToBechanged);
                }
            }

            // Stored only after the direction test, which needs the previous frame's x.
            previousX = currentX;

            // Only one tile is tested per frame. After it is recycled the roles switch, so the
            // other tile is tested next.
            if (!isVisible(transformToBeChanged.position.x)) {
                Vector3 posHelper = transformToBeChanged.position;
                // With id -1 (camera moving right, or still under a leftward drift) the tile goes
                // one tile width right of the other tile; with id 1 it goes one width left. For
                // extentsX 5 and the other tile at 20, moving right places it at 30.
                posHelper.x = opositeTransform.position.x - ((id * extentsX) * 2.0F);
                transformToBeChanged.position = posHelper;

                if (idToBechanged > 0) {
                    transformToBeChanged = clone.transform;
                    opositeTransform = parallaxObject.transform;
                    idToBechanged = -1;
                } else {
                    transformToBeChanged = parallaxObject.transform;
                    opositeTransform = clone.transform;
                    idToBechanged = 1;
                }
            }
        }

        public void setup() {
            // isVisible treats the view as reaching this far on either side of the camera x.
            screenWidth = 6.4F;
            mainCamera = Camera.main;
            previousX = mainCamera.transform.position.x;
            parallaxObjectRenderer = parallaxObject.GetComponent<SpriteRenderer>();
            extentsX = parallaxObjectRenderer.bounds.extents.x;
            Vector3 posHelper = parallaxObject.transform.position;
            // The original moves right by half its width and the clone goes one full width left of
            // it, so their edges meet. With the object at 0 and extentsX 5, the original sits at 5
            // and the clone at -5.
            posHelper.x += extentsX;
            parallaxObject.transform.position = posHelper;

            clone = GameObject.Instantiate(parallaxObject) as GameObject;
            posHelper.x -= extentsX * 2F;
            clone.transform.position = posHelper;
            // The clone shares the original's parent.
            clone.transform.parent = parallaxObject.transform.parent;

            // A positive speed drifts the tiles right, so the original (the right tile) leaves
            // view first and is recycled to the left. A zero or negative speed starts with the
            // clone, recycled to the right.
            if (parallaxSpeed > 0) {
                idToBechanged = 1;
                transformToBeChanged = parallaxObject.transform;
                opositeTransform = clone.transform;
                moveDirection = MoveDirection.LEFT;
            } else {
                idToBechanged = -1;
                transformToBeChanged = clone.transform;
                opositeTransform = parallaxObject.transform;
                moveDirection = MoveDirection.RIGHT;
            }
        }

        /// <summary>
        /// Makes the tile not named by id the one to recycle and the named tile the anchor.
        /// </summary>
        private void swapReferences(int id) {
            if (id == 1) {
                idToBechanged = -1;
                transformToBeChanged = clone.transform;
                opositeTransform = parallaxObject.transform;
            } else {
                idToBechanged = 1;
                transformToBeChanged = parallaxObject.transform;
                opositeTransform = clone.transform;
            }
        }

        private bool isVisible(float posX) {
            // A tile is off screen when its left edge is beyond camera x plus screenWidth, or its
            // right edge is short of camera x minus screenWidth. With the camera at 0 and extentsX
            // 5, a tile at 12 has its left edge at 7, so it is not visible.
            if (mainCamera.transform.position.x + screenWidth < posX - extentsX) {
                return false;
            } else if (mainCamera.transform.position.x - screenWidth > posX + extentsX) {
                return false;
            } else {
                return true;
            }
        }
    }
}
