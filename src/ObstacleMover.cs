/*
 * Drags an obstacle with the pointer in an editor, keeping the grab offset, optionally snapping X
 * and Y to grids and clamping Y to per-object limits read from a JSON resource. The constructor
 * loads those limits and wires step fields and apply buttons found by name under the GUI root.
 * onTouchEnter records the offset and builds the snap lists, onTouchMove snaps and clamps, and
 * onTouchEnd releases the obstacle. A step of zero turns snapping off on that axis.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.Linq;

public class ObstacleMover {
    private Transform obstacle;
    private float deltaX;
    private float deltaY;
    /// <summary>
    /// Half-widths of the snap grids: X around the camera's X, and Y around zero.
    /// </summary>
    private static float xRange = 20;
    private static float yRange = 6.6f;

    private InputField obsXStep;
    private GameObject obsXButton;

    private InputField obsYStep;
    private GameObject obsYButton;

    private float obstacleStepX;
    private float obstacleStepY;

    /// <summary>
    /// Candidate snap points, consulted only while the matching step is nonzero.
    /// </summary>
    private List<float> xPositions = new List<float>();
    private List<float> yPositions = new List<float>();

    private EditorObjectList editorObjectListObject;

    private const String OBSTACLE_STEP_X = "obstacleStepX";
    private const String OBSTACLE_STEP_Y = "obstacleStepY";

    private const String APPLY_OBSTACLE_STEP_X = "applyObstacleStepX";
    private const String APPLY_OBSTACLE_STEP_Y = "applyObstacleStepY";

    public ObstacleMover(GameObject guiElements) {
        TextAsset mytxtData = (TextAsset) Resources.Load("component/component-info");
        editorObjectListObject = JsonUtility.FromJson<EditorObjectList>(mytxtData.text);
        Transform[] transforms = guiElements.GetComponentsInChildren<Transform>();
        foreach (Transform transform in transforms) {
            // Only descendants with exactly these names are wired; any other child is ignored.
            switch (transform.name) {
                case OBSTACLE_STEP_X :
                    obsXStep = transform.GetComponent<InputField>();
                    break;
                case OBSTACLE_STEP_Y :
                    obsYStep = transform.GetComponent<InputField>();
                    break;
                case APPLY_OBSTACLE_STEP_X :
                    transform.GetComponent<Button>().onClick.AddListener(setObstacleStepX);
                    break;
                case APPLY_OBSTACLE_STEP_Y :
                    transform.GetComponent<Button>().onClick.AddListener(setObstacleStepY);
                    break;
            }
        }
    }

    public void onTouchEnter(Transform obstacle, Vector2 pointerPosition) {
        this.obstacle = obstacle;
        // Keeping the offset stops the obstacle from jumping so that its pivot sits under the
        // pointer.
        deltaX = pointerPosition.x - obstacle.position.x;
        deltaY = pointerPosition.y - obstacle.position.y;
        // The Y grid depends on which obstacle is grabbed, and the X grid depends on where the
        // camera is now, so both are built on each grab.
        updateYPostions(obstacle.gameObject);
        updateXPositions();
    }

    public void onTouchMove(Vector2 pointerPosition) {
        if (this.obstacle != null) {
            float newPositionX = pointerPosition.x - deltaX;
            float newPositionY = pointerPosition.y - deltaY;
            // Snapping comes before the Y clamp, so a clamped Y can land off the grid.
            if (obstacleStepX != 0) {
                newPositionX = getNearestFromList(xPositions, newPositionX);
            }
            if (obstacleStepY != 0) {
                newPositionY = getNearestFromList(yPositions, newPositionY);
            }
            // For example, with maxY 3.3 a snapped Y of 3.5 becomes 3.3.
            if (newPositionY > getMaxY(obstacle.name)) {
                newPositionY = getMaxY(obstacle.name);
            } else if (newPositionY < getMinY(obstacle.name)) {
                newPositionY = getMinY(obstacle.name);
            }
            obstacle.position = new Vector3(newPositionX, newPositionY);
        }
    }

    /// <summary>
    /// Linear scan for the closest entry. The comparison is strict, so on a tie the earlier entry
    /// wins. Because leastDelta starts at 100, a point more than 100 away from every entry returns
    /// points[0].
    /// </summary>
    private float getNearestFromList(List<float> points, float point) {
        float nearest = points[0];
        float leastDelta = 100;
        foreach (float position in points) {
            float delta = Math.Abs(position - point);
            if (delta < leastDelta) {
                leastDelta = delta;
                nearest = position;
            }
        }
        return nearest;
    }

    public void onTouchEnd() {
        if (obstacle != null) {
            // Clearing the obstacle makes later onTouchMove calls do nothing until the next
            // onTouchEnter.
            deltaX = 0;
            deltaY = 0;
            obstacle = null;
        }
    }

    /// <summary>
    /// A bad or empty step makes Parse throw, which sets the step to 0 and turns X snapping off. A
    /// negative step counts as its size.
    /// </summary>
    private void setObstacleStepX() {
        try {
            xPositions = new List<float>();
            obstacleStepX = Math.Abs(float.Parse(obsXStep.text));
            float centerX = Camera.main.transform.position.x;
            // For example, a step of 2 gives count 10 and a begin of camera X minus 20. The loop
            // stops before begin plus 40, so the points run from camera X minus 20 up to camera X
            // plus 18.
            int count = Mathf.RoundToInt(xRange / obstacleStepX);
            float begin = centerX - (count * obstacleStepX);
            for (float position = begin; position < begin + 2 * count * obstacleStepX; position += obstacleStepX) {
                xPositions.Add(position);
            }
        } catch (Exception) {
            obstacleStepX = 0;
        }
    }

    /// <summary>
    /// Builds the Y grid the same way as X but centred on zero. A parse failure sets the step to 0,
    /// which turns Y snapping off.
    /// </summary>
    private void setObstacleStepY() {
        try {
            yPositions = new List<float>();
            obstacleStepY = Math.Abs(float.Parse(obsYStep.text));
            // For example, a step of 1.5 gives round(4.4) = 4 and a begin of -6, producing -6,
            // -4.5, ... up to 4.5.
            int count = Mathf.RoundToInt(yRange / obstacleStepY);
            float begin = -count * obstacleStepY;
            for (float position = begin; position < begin + 2 * count * obstacleStepY; position += obstacleStepY) {
                yPositions.Add(position);
            }
        } catch (Exception) {
            obstacleStepY = 0;
        }
    }

    /// <summary>
    /// Replaces the Y grid with points starting at this obstacle's min Y and stepping up to its max
    /// Y plus 2.5. Points above the max are still clamped by onTouchMove. For example, min -3.3,
    /// max 3.3 and step 1 give -3.3, -2.3, ... up to 5.7.
    /// </summary>
    public void updateYPostions(GameObject obstacle) {
        yPositions = new List<float>();
        if (obstacleStepY != 0) {
            float begin = getMinY(obstacle.name);
            while (begin <= getMaxY(obstacle.name) + 2.5f) {
                yPositions.Add(begin);
                begin += obstacleStepY;
            }
        }
    }

    /// <summary>
    /// Adds points around the current camera X to the existing list instead of replacing it, so
    /// points built at earlier camera positions stay as snap candidates.
    /// </summary>
    public void updateXPositions() {
        if (obstacleStepX != 0) {
            float centerX = Camera.main.transform.position.x;
            int count = Mathf.RoundToInt(xRange / obstacleStepX);
            float begin = centerX - (count * obstacleStepX);
            for (float position = begin; position < begin + 2 * count * obstacleStepX; position += obstacleStepX) {
                xPositions.Add(position);
            }
        }
    }


    /// <summary>
    /// Uses the first metadata entry with this exact name. An unknown name falls back to 3.3,
    /// mirrored by -3.3 in getMinY. ToList never yields null, so only the count test matters.
    /// </summary>
    public float getMaxY(String name) {
        List<EditorObjectMetadata> objects = editorObjectListObject.componentInfo.Where(item => item.name.Equals(name)).ToList();
        if (objects == null || objects.Count == 0) {
            return 3.3f;
        }
        EditorObjectMetadata editorObject = objects[0];
        return editorObject.maxY;
    }

    public float getMinY(String name) {
        List<EditorObjectMetadata> objects = editorObjectListObject.componentInfo.Where(item => item.name.Equals(name)).ToList();
        if (objects == null || objects.Count == 0) {
            return -3.3f;
        }
        EditorObjectMetadata editorObject = objects[0];
        return editorObject.minY;
    }
}
