/*
 * Builds a level's background: a holder object with two long box colliders at the bottom and top
 * bounds, and a theme prefab whose children are sorted by name into one static background and the
 * layers that scroll. The layers go to a BackgroundParallax with per-theme speed and factor lists
 * taken from GameAreaObjects, and onLateUpdate forwards each frame's update to it.
 * getParallaxSpeed and getParallaxFactor accept only theme numbers 1 to 3 and throw
 * KeyNotFoundException for any other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BackgroundController {
    private GameObject backgroundController;
    private BackgroundParallax backgroundParallax;

    /// <summary>
    /// World units: the bounds sit at plus and minus half of GAME_AREA_HEIGHT, and LENGTH_OFFSET
    /// widens them beyond the level length.
    /// </summary>
    private static float GAME_AREA_HEIGHT = 7.2f;
    private static float LENGTH_OFFSET = 100f;
    private static float BOUNDARY_HEIGHT = 0.3f;
    
    public BackgroundController(int areaLength, int backgroundThemeNumber, GameAreaObjects gameAreaObjects) {
        backgroundController = new GameObject("backgroundController");
        generateAreaColliders(areaLength);

        GameObject backgroundAreaPrefab = PrefabUtils.getBackgroundFromResources(backgroundThemeNumber);
        // GetComponentsInChildren also returns the prefab root's own transform, so the root is
        // sorted by name along with its children.
        Transform[] transforms = backgroundAreaPrefab.GetComponentsInChildren<Transform>();
        GameObject staticBackground = null;
        GameObject ground = null;
        GameObject celling = null;

        List<GameObject> dynamicElements = new List<GameObject>();

        for (int i = 0; i < transforms.Length; i++) {
            if (transforms[i].name.Equals("main-background")) {
                staticBackground = transforms[i].gameObject;
            } else if (transforms[i].name.Equals("ground")) {
                ground = transforms[i].gameObject;
            } else if (transforms[i].name.Equals("ceiling")) {
                celling = transforms[i].gameObject;
            } else if (transforms[i].name.Length >= 10 && transforms[i].name.Substring(0, 10).Equals("background")) {
                continue;
            } else {
                dynamicElements.Add(transforms[i].gameObject);
            }
        }

        // Ground and ceiling are appended after the other layers, so they take the last entries of
        // the speed and factor lists. Each list needs at least as many entries as dynamicElements,
        // because BackgroundParallax reads them by position.
        dynamicElements.Add(ground);
        dynamicElements.Add(celling);

        List<float> parallaxSpeeds = getParallaxSpeed(backgroundThemeNumber, gameAreaObjects);
        List<float> parallaxFactors = getParallaxFactor(backgroundThemeNumber, gameAreaObjects);

        backgroundParallax = new BackgroundParallax(dynamicElements, staticBackground, parallaxSpeeds, parallaxFactors);
    }

    public void onLateUpdate() {
        backgroundParallax.onLateUpdate();
    }

    private List<float> getParallaxSpeed(int worldNumber, GameAreaObjects gameAreaObjects) {
        switch(worldNumber) {
            case 1:
                return gameAreaObjects.firstTheme.parallaxBackgroundSpeed;
            case 2:
                return gameAreaObjects.secondTheme.parallaxBackgroundSpeed;
            case 3:
                return gameAreaObjects.thirdTheme.parallaxBackgroundSpeed;
        }
        throw new KeyNotFoundException("There is no such a world: " + worldNumber);
    }

    private List<float> getParallaxFactor(int worldNumber, GameAreaObjects gameAreaObjects) {
        switch(worldNumber) {
            case 1:
                return gameAreaObjects.firstTheme.parallaxBackgroundFactor;
            case 2:
                return gameAreaObjects.secondTheme.parallaxBackgroundFactor;
            case 3:
                return gameAreaObjects.thirdTheme.parallaxBackgroundFactor;
        }
        throw new KeyNotFoundException("There is no such a world: " + worldNumber);
    }

    private void generateAreaColliders(int areaLength) {
        BoxCollider2D bottomBoundary = backgroundController.AddComponent<BoxCollider2D>();
        // The colliders are centred with integer division. For areaLength 201 the width is 301,
        // the height 0.6 and the centre x 100 rather than 100.5, at y -3.6 here and 3.6 for the
        // top collider.
        bottomBoundary.size = new Vector2(areaLength + LENGTH_OFFSET, 2.0f * BOUNDARY_HEIGHT);
        bottomBoundary.offset = new Vector2((float)(areaLength / 2), -GAME_AREA_HEIGHT / 2);

        BoxCollider2D topBoundary = backgroundController.AddComponent<BoxCollider2D>();
        topBoundary.size = new Vector2(areaLength + LENGTH_OFFSET, 2.0f * BOUNDARY_HEIGHT);
        topBoundary.offset = new Vector2((float)(areaLength / 2), GAME_AREA_HEIGHT / 2);

        // Both colliders sit on this one object and share its tag.
        backgroundController.tag = "boundary";
    }
}
