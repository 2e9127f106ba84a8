/*
 * Creates and tracks editor items for a level editor. It spawns obstacle, power-up and coin
 * prefabs from metadata in a JSON resource, freezes their physics, and swaps their colliders for
 * dedicated editor colliders that become the items' roots. Each item's string properties are
 * written onto transforms by updateGameObjectParam and read back by updateEditorObject. Portal
 * ends and gate keys sit as separate roots, hung under their item only while an offset is set or
 * read. It also steps a side stripe up and down within per-bar limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObstacleSelector {
    /// <summary>
    /// Local Y distance the side stripe moves on each onUp or onDown call.
    /// </summary>
    private const float STEP = 0.75f;

    private List<EditorObject> editorObjectList;
    private EditorObjectList editorObjectListObject;

    private GameObject sideStripe;
    private Bar currentBar;
    /// <summary>
    /// Y limits for the stripe per bar. The power-up bar has equal max and min, so the stripe is
    /// pinned at -5.6 there.
    /// </summary>
    private Dictionary<Bar, BarEdgesPosition> barMap;


    public ObstacleSelector(GameObject sideStripe) {
        editorObjectList = new List<EditorObject>();
        barMap = new Dictionary<Bar, BarEdgesPosition> {
            {Bar.OBSTACLE, new BarEdgesPosition(3.56f, -5.6f)},
            {Bar.POWER_UP, new BarEdgesPosition(-5.6f, -5.6f)},
            {Bar.COIN, new BarEdgesPosition(0.7f, -5.6f)}
        };
        this.sideStripe = sideStripe;
        TextAsset mytxtData = (TextAsset) Resources.Load("component/component-info");
        editorObjectListObject = JsonUtility.FromJson<EditorObjectList>(mytxtData.text);
    }

    public void setSideStripe(GameObject gameObject) {
        sideStripe = gameObject;
        // Moves the newly set stripe one step up at once, clamped to the current bar's limits.
        onUp();
    }

    public void setCurrentBar(Bar bar) {
        currentBar = bar;
        // Moves the stripe one step down at once, clamped to the new bar's limits.
        onDown();
    }

    public void onUp() {
        float newPosition = sideStripe.transform.localPosition.y + ObstacleSelector.STEP;
        // For example, a local Y of 3.2 plus 0.75 gives 3.95, which is clamped to 3.56 on the
        // obstacle bar. Each move also sets Z to 5.
        if (newPosition > barMap[currentBar].maxPosY) {
            newPosition = barMap[currentBar].maxPosY;
        }
        sideStripe.transform.localPosition =
            new Vector3(sideStripe.transform.localPosition.x, newPosition, 5);
    }

    public void onDown() {
        float newPosition = sideStripe.transform.localPosition.y - ObstacleSelector.STEP;
        if (newPosition < barMap[currentBar].minPosY) {
            newPosition = barMap[currentBar].minPosY;
        }
        sideStripe.transform.localPosition =
            new Vector3(sideStripe.transform.localPosition.x, newPosition, 5);
    }


    /// <summary>
    /// The constructor overwrites both field initialisers, so the initial values only show the
    /// defaults.
    /// </summary>
    public class BarEdgesPosition {
        public BarEdgesPosition(float maxPosY, float minPosY) {
            this.maxPosY = maxPosY;
            this.minPosY = minPosY;
        }

        public readonly float maxPosY = 3.56f;
        public readonly float minPosY = -5.6f;
    }

    /// <summary>
    /// A null editorObject is replaced by a new one with default values, while a passed one keeps
    /// its stored values. The steps run in order: collider swap, then parenting under those
    /// colliders, then updateGameObjectParam moving the new root. The item is added to the tracked
    /// list last.
    /// </summary>
    public EditorObject instantiateObjectWithProperties(String name, EditorObject editorObject) {
        EditorObjectMetadata editorObjectMetadata = getEditorObjectMetadata(name);
 
        if (editorObject == null) {
            editorObject = createEditorObject(editorObjectMetadata);
        }

        GameObject go = null;
        switch (editorObjectMetadata.tag) {
            case "obstacle":
                go = PrefabUtils.getObstacleFromResources(editorObjectMetadata.name);
                break;
            case "pup":
                go = PrefabUtils.getPowerUpFromResources(editorObjectMetadata.name);
                break;
            case "coin":
                go = PrefabUtils.getCoinPrefabFromResources(editorObjectMetadata.name);
                break;
        }

        editorObject.setGameObject(go);
        makeAllRigidbodiesStatic(go);
        // Must run before parenting, because it returns the detached editor colliders that the
        // prefab and its parts are hung under.
        List<Transform> editorColliders = disableObstacleCollidersAndAddEditorColliders(go);
        List<Transform> children = setParentForObstacleAndReturnChildren(go, editorColliders);
        editorObject.children = children;
        updateGameObjectParam(editorObject);

        editorObjectList.Add(editorObject);
        return editorObject;
    }

    /// <summary>
    /// Portal ends and keys map to the metadata of their portal or gate. The first entry with the
    /// name is used, and a name with no entry makes the [0] index throw.
    /// </summary>
    public EditorObjectMetadata getEditorObjectMetadata(String name) {
        switch (name) {
            case "portal-exit":
            case "portal-enter":
                name = "portal";
                break;
            case "key":
                name = "gate";
                break;
        }
        return editorObjectListObject.componentInfo.Where(x => x.name == name).ToList()[0];
    }

    /// <summary>
    /// posX starts at the camera's X so a new item appears in view, and every other property starts
    /// as "0".
    /// </summary>
    private EditorObject createEditorObject(EditorObjectMetadata editorObjectMetadata) {
        EditorObject editorObject = new EditorObject(editorObjectMetadata.tag);
        foreach (string property in editorObjectMetadata.properties) {
            if (property.Equals("posX")) {
                editorObject.addValue(property, Camera.main.transform.position.x.ToString());
            } else {
                editorObject.addValue(property, "0");
            }
        }
        return editorObject;
    }


    /// <summary>
    /// Applies stored strings to the item's root, which is the editor collider one level above the
    /// prefab. float.Parse uses the current culture, as ToString does in updateEditorObject.
    /// </summary>
    public void updateGameObjectParam(EditorObject editorObject) {
        Transform parentOfGO = takeParentGameObject(editorObject.gameObject.transform);
        GameObject go = parentOfGO.gameObject;
        go.transform.position = new Vector3(float.Parse(editorObject.getPropertyToValue()["posX"]),
            float.Parse(editorObject.getPropertyToValue()["posY"]), 0);

        if (editorObject.propertyToValue.ContainsKey("rot")) {
            go.transform.rotation =
                Quaternion.Euler(new Vector3(0, 0, float.Parse(editorObject.getPropertyToValue()["rot"])));
        }
        if (editorObject.propertyToValue.ContainsKey("enterPosX") &&
            editorObject.propertyToValue.ContainsKey("enterPosY")) {
            // The part is hung under the item root only while its local offset is set, so the
            // stored offset is relative to the item. Its previous parent is then restored.
            Transform enter = getFromChildren(editorObject, "portal-enter");
            enter = takeParentGameObject(enter);
            Transform parent = enter.parent;
            enter.parent = go.transform;
            enter.localPosition = new Vector3(
                getEditorObjectParamValue(editorObject, "enterPosX"),
                getEditorObjectParamValue(editorObject, "enterPosY"),
                0);
            enter.parent = parent;
        }

        if (editorObject.propertyToValue.ContainsKey("exitPosX") &&
            editorObject.propertyToValue.ContainsKey("exitPosY")) {
            Transform exit = getFromChildren(editorObject, "portal-exit");
            exit = takeParentGameObject(exit);
            Transform parent = exit.parent;
            exit.parent = go.transform;
            exit.localPosition = new Vector3(
                getEditorObjectParamValue(editorObject, "exitPosX"),
                getEditorObjectParamValue(editorObject, "exitPosY"),
                0);
            exit.parent = parent;
        }
        if (editorObject.propertyToValue.ContainsKey("keyPosX") &&
            editorObject.propertyToValue.ContainsKey("keyPosY")) {
            Transform key = getFromChildren(editorObject, "key");
            key = takeParentGameObject(key);
            Transform parent = key.parent;
            key.parent = go.transform;
            key.localPosition = new Vector3(
                getEditorObjectParamValue(editorObject, "keyPosX"),
                getEditorObjectParamValue(editorObject, "keyPosY"),
                0);
            key.parent = parent;
        }
    }

    /// <summary>
    /// Climbs one level only, so it returns the direct parent, or t itself at the root.
    /// </summary>
    private Transform takeParentGameObject(Transform t) {
        if (t.parent == null) {
            return t;
        } else {
            return t.parent;
        }
    }

    /// <summary>
    /// The transforms are editor colliders already renamed after their former parents. A gate goes
    /// under a collider whose name contains "gate", and its key goes under one containing "key".
    /// Portal ends go under their matching colliders. Any other prefab goes under the first
    /// collider. Only part colliders are returned; a plain obstacle returns an empty list.
    /// </summary>
    private List<Transform> setParentForObstacleAndReturnChildren(GameObject go, List<Transform> transforms) {
        List<Transform> returningList = new List<Transform>();
        switch (go.name) {
            case "gate":
                Transform key = null;
                Transform[] gatePeaces = go.GetComponentsInChildren<Transform>();
                foreach (Transform t in gatePeaces) {
                    if (t.name.Equals("key")) {
                        key = t;
                    }
                }
                foreach (Transform t in transforms) {
                    if (t.name.Contains("gate")) {
                        go.transform.SetParent(t);
                    } else if (t.name.Contains("key") && key != null) {
                        key.transform.SetParent(t);
                        returningList.Add(t);
                    }
                }
                break;
            case "portal":
                Transform enter = null;
                Transform exit = null;
                Transform[] portalParts = go.GetComponentsInChildren<Transform>();
                foreach (Transform t in portalParts) {
                    if (t.name.Equals("portal-enter")) {
                        enter = t;
                    } else if (t.name.Equals("portal-exit")) {
                        exit = t;
                    }
                }

                foreach (Transform t in transforms) {
                    if (t.name.Contains("portal-enter")) {
                        enter.transform.SetParent(t);
                        returningList.Add(t);
                    } else if (t.name.Contains("portal-exit")) {
                        exit.transform.SetParent(t);
                        returningList.Add(t);
                    }
                }

                // The portal prefab is deactivated, but its ends have already been moved under
                // their own colliders, so they stay active.
                go.SetActive(false);
                break;
            default:
                go.transform.SetParent(transforms.First());
                break;
        }

        return returningList;
    }


    /// <summary>
    /// Includes inactive objects, since editor colliders may start inactive. Each one is activated,
    /// renamed after its parent and detached to the scene root. The name copy is what
    /// getObstacleFromCollider and the parenting step match on. Every other Collider2D found is
    /// disabled.
    /// </summary>
    private List<Transform> disableObstacleCollidersAndAddEditorColliders(GameObject gameObject) {
        var components = gameObject.GetComponentsInChildren<Transform>(true);
        var editorColliders = new List<Transform>();
        foreach (Transform comp in components) {
            if (comp.name.Equals("editorCollider")) {
                comp.gameObject.SetActive(true);
                comp.name = comp.parent.name;
                comp.parent = null;
                editorColliders.Add(comp);
            } else {
                var colliders = comp.GetComponents<Collider2D>();
                foreach (Collider2D col in colliders) {
                    if (col != null) {
                        col.enabled = false;
                    }
                }
            }
        }
        return editorColliders;
    }

    private void makeAllRigidbodiesStatic(GameObject gameObject) {
        var rbs = gameObject.GetComponentsInChildren<Rigidbody2D>();
        foreach (var rb in rbs) {
            // Kinematic bodies are not moved by physics while items are being edited.
            rb.isKinematic = true;
        }
    }

    /// <summary>
    /// A part is matched through the children lists. Any other object is treated as an editor
    /// collider root: index 1 is the first descendant after the root itself, which is the prefab,
    /// and it is matched by instance ID. The item's properties are refreshed before it is returned.
    /// </summary>
    public EditorObject getEditorObject(GameObject go) {
        EditorObject editorObject;
        switch (go.name) {
            case "portal-enter":
            case "portal-exit":
            case "key":
                editorObject = editorObjectList.Where(x => x.children.Contains(go.transform)).ToList()[0];
                break;
            default:
                GameObject obstacle = go.GetComponentsInChildren<Transform>()[1].gameObject;
                editorObject = editorObjectList.Where(x => x.gameObject.GetInstanceID().Equals(obstacle.GetInstanceID()))
                    .ToList()[0];
                break;
        }
        updateEditorObject(editorObject);
        return editorObject;
    }


    public void updateEditorObject(EditorObject editorObject) {
        // Keys are copied into a list before the loop that calls addValue, so writing values never
        // changes the collection being iterated.
        List<String> properties = new List<string>();

        foreach (string key in editorObject.propertyToValue.Keys) {
            properties.Add(key);
        }

        if (editorObject.gameObject.name.Equals("portal")) {
            // The portal body is placed midway between its two ends. For example, ends at X 2 and
            // 6 put it at 4.
            float x = getMiddleValue(editorObject.children[0].position.x, editorObject.children[1].position.x);
            float y = getMiddleValue(editorObject.children[0].position.y, editorObject.children[1].position.y);
            float z = editorObject.gameObject.transform.position.z;
            editorObject.gameObject.transform.position = new Vector3(x, y, z);
        }

        foreach (string property in properties) {
            switch (property) {
                case "posX":
                    editorObject.addValue(property, editorObject.gameObject.transform.position.x.ToString());
                    break;
                case "posY":
                    editorObject.addValue(property, editorObject.gameObject.transform.position.y.ToString());
                    break;
                case "rot":


                    // Stores the Z Euler angle, in degrees from 0 to 360, in the same form that
                    // updateGameObjectParam feeds back into Quaternion.Euler.
                    editorObject.addValue(property,
                        editorObject.gameObject.transform.rotation.eulerAngles.z.ToString());
                    break;
                // Takes children[0] to be the key, the only child that gate items get. Like the
                // portal ends, it is a root, hung under the item only while its offset is read.
                case "keyPosX":
                    editorObject.children[0].parent = editorObject.gameObject.transform;
                    editorObject.addValue(property, editorObject.children[0].localPosition.x.ToString());
                    editorObject.children[0].parent = null;
                    break;
                case "keyPosY":
                    editorObject.children[0].parent = editorObject.gameObject.transform;
                    editorObject.addValue(property, editorObject.children[0].localPosition.y.ToString());
                    editorObject.children[0].parent = null;
                    break;
                case "width":
                    editorObject.addValue(property,
                        editorObject.gameObject.GetComponent<BoxCollider2D>().size.x.ToString());
                    break;
                // Each portal end is hung under the item only while its local offset is read. It
                // is then detached to the scene root, where such parts live.
                case "enterPosX":
                    foreach (Transform t in editorObject.children) {
                        if (t.name.Equals("portal-enter")) {
                            t.parent = editorObject.gameObject.transform;
                            editorObject.addValue(property, t.localPosition.x.ToString());
                            t.parent = null;
                        }
                    }
                    break;
                case "enterPosY":
                    foreach (Transform t in editorObject.children) {
                        if (t.name.Equals("portal-enter")) {
                            t.parent = editorObject.gameObject.transform;
                            editorObject.addValue(property, t.localPosition.y.ToString());
                            t.parent = null;
                        }
                    }
                    break;
                case "exitPosX":
                    foreach (Transform t in editorObject.children) {
                        if (t.name.Equals("portal-exit")) {
                            t.parent = editorObject.gameObject.transform;
                            editorObject.addValue(property, t.localPosition.x.ToString());
                            t.parent = null;
                        }
                    }
                    break;
                case "exitPosY":
                    foreach (Transform t in editorObject.children) {
                        if (t.name.Equals("portal-exit")) {
                            t.parent = editorObject.gameObject.transform;
                            editorObject.addValue(property, t.localPosition.y.ToString());
                            t.parent = null;
                        }
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// A part name uses the object itself as the lookup key. Anything else is taken as an editor
    /// collider, and the prefab below it is found by name, with no match returning an empty list.
    /// The returned roots, for the item and each of its parts, are left to the caller.
    /// </summary>
    public List<GameObject> removeFromEditorObject(GameObject collider) {
        GameObject obstacle = collider;
        if (!(collider.name.Equals("portal-enter") || collider.name.Equals("portal-exit") ||
              collider.name.Equals("key"))) {
            obstacle = getObstacleFromCollider(collider);
            if (obstacle == null) {
                return new List<GameObject>();
            }
        }

        List<GameObject> deletedList = new List<GameObject>();

        foreach (EditorObject editorObject in editorObjectList) {
            bool flag = false;
            foreach (Transform t in editorObject.children) {
                if (t.Equals(obstacle.transform)) {
                    flag = true;
                }
            }

            if (editorObject.gameObject.Equals(obstacle) || flag) {
                deletedList.Add(takeParentGameObject(editorObject.gameObject.transform).gameObject);
                deletedList.AddRange(editorObject.children.Select(e =>
                    takeParentGameObject(e.gameObject.transform).gameObject));
                editorObjectList.Remove(editorObject);
                // Returns straight after Remove, so the loop never continues over the list it
                // changed.
                return deletedList;
            }
        }

        return deletedList;
    }

    /// <summary>
    /// Matches the first descendant that shares the collider's name, skipping the collider itself.
    /// Editor colliders take their former parent's name, so this finds the prefab.
    /// </summary>
    private GameObject getObstacleFromCollider(GameObject collider) {
        Transform[] transforms = collider.GetComponentsInChildren<Transform>();
        foreach (Transform t in transforms) {
            if (t.name.Equals(collider.name) && !t.gameObject.Equals(collider)) {
                return t.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Midpoint of the two values, whichever is larger. For example, 2 and 6 give 6 - 4/2 = 4.
    /// </summary>
    private float getMiddleValue(float value1, float value2) {
        if (value1 > value2) {
            return value1 - (value1 - value2) / 2;
        }
        return value2 - (value2 - value1) / 2;
    }

    /// <summary>
    /// Returns null when no child has the name.
    /// </summary>
    private Transform getFromChildren(EditorObject editorObject, string name) {
        foreach (Transform child in editorObject.children) {
            if (child.name.Equals(name)) {
                return child;
            }
        }

        return null;
    }

    private float getEditorObjectParamValue(EditorObject editorObject, string param) {
        return float.Parse(editorObject.getPropertyToValue()[param]);
    }

    /// <summary>
    /// Returns the same list this class adds to and removes from.
    /// </summary>
    public List<EditorObject> getEditorObjects() {
        return editorObjectList;
    }
}
