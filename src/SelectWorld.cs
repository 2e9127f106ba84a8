/*
 * Runs the world carousel on the world-choice screen: three world images that slide between
 * center, side and hidden slots. init places the arrows, adds a title and creates a World per
 * image, starting at center, right and hidden right. Arrow taps move every World one slot, but
 * only when a world sits on the side being pulled in and no World is still animating. onUpdate
 * advances each World's position, scale and alpha toward its target slot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/**
 * This class manages world selections. But it is needed when we have multiple worlds.
 * In case of one world, this class is unused.
 * */
public class SelectWorld
{
    private GameObject worldSlider;
    private GameObject leftArrow;
    private GameObject rightArrow;
    private List<World> worlds;
    private Font font;

    public SelectWorld(MenuObjects menuObjects)
    {
        font = Fonts.getFontFromResources("impact");
        worldSlider = menuObjects.worldSlider;
        leftArrow = menuObjects.worldLeftArrow;
        rightArrow = menuObjects.worldRightArrow;
        init(menuObjects.worlds);
    }

    private void init(List<GameObject> menuWorlds)
    {
        // Half the view width; the arrows sit 1 unit in from each edge, at x = ±5.4.
        float orthographicSize = 6.4f;
        const float arrowDistanceFromSide = 1f;
        leftArrow.transform.localPosition = new Vector3(-orthographicSize + arrowDistanceFromSide, 0);
        rightArrow.transform.localPosition = new Vector3(orthographicSize - arrowDistanceFromSide, 0);

        GameObject worldText = new GameObject("text");
        worldText.transform.SetParent(worldSlider.transform);
        TextMesh textMesh = worldText.AddComponent<TextMesh>();
        worldText.GetComponent<MeshRenderer>().material = font.material;
        textMesh.font = font;
        textMesh.fontSize = 90;
        textMesh.anchor = TextAnchor.MiddleCenter;
        // Components are scaled into 0–1, giving a yellow-orange title.
        textMesh.color = new Color(255 / 255.0f, 196 / 255.0f, 29 / 255.0f);
        textMesh.text = "SELECT WORLD";
        worldText.transform.localScale = new Vector3(0.1f, 0.1f);
        worldText.transform.localPosition = new Vector3(0f, 2.5f, -1f);

        worlds = initWorlds(menuWorlds);
    }

    private List<World> initWorlds(List<GameObject> menuWorlds)
    {
        List<World> worlds = new List<World>();
        // world1 is centered, world2 waits on the right, and world3 starts hidden behind it.
        World world1 = new World(menuWorlds[0], World.WorldPosition.CENTER);
        World world2 = new World(menuWorlds[1], World.WorldPosition.RIGHT);
        World world3 = new World(menuWorlds[2], World.WorldPosition.HIDDEN_RIGHT);
        worlds.Add(world1);
        worlds.Add(world2);
        worlds.Add(world3);
        return worlds;
    }

    public void moveToRight()
    {
        // A right-arrow tap shifts all worlds one slot left, so it needs a world in the RIGHT slot
        // to bring to center. From the start layout, world1 goes to LEFT, world2 to CENTER and
        // world3 to RIGHT.
        if (checkWorldPosition(World.WorldPosition.RIGHT) && readyForClick())
        {
            for (int i = 0; i < 3; i++)
            {
                worlds[i].moveToRight();
            }
        }
    }

    public void moveToLeft()
    {
        if (checkWorldPosition(World.WorldPosition.LEFT) && readyForClick())
        {
            for (int i = 0; i < 3; i++)
            {
                worlds[i].moveToLeft();
            }
        }
    }

    public void onUpdate()
    {
        for (int i = 0; i < 3; i++)
        {
            worlds[i].onUpdate();
        }
    }

    /// <summary>
    /// True only when no World is mid-animation, so a slide cannot start while another is running.
    /// </summary>
    private bool readyForClick()
    {
        bool readyForClick = true;
        for (int i = 0; i < 3; i++)
        {
            readyForClick = readyForClick && !worlds[i].getUpdate();
        }
        return readyForClick;
    }

    private bool checkWorldPosition(World.WorldPosition worldPosition)
    {
        for (int i = 0; i < 3; i++)
        {
            // Both values are enum ordinals cast to int, so a difference under 0.2 means the
            // positions are equal.
            if (Math.Abs((int)worlds[i].getWorldPosition() - (int)worldPosition) < 0.2f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One carousel image: it holds the five slot presets and eases its own transform toward the
    /// target slot.
    /// </summary>
    private class World
    {
        public enum WorldPosition
        {
            RIGHT, CENTER, LEFT, HIDDEN_RIGHT, HIDDENT_LEFT
        }

        private GameObject world;
        private SpriteRenderer[] worldRenderers;
        private WorldParameters rightWorld;
        private WorldParameters centerWorld;
        private WorldParameters leftWorld;
        private WorldParameters rightHiddenWorld;
        private WorldParameters leftHiddenWorld;

        /// <summary>
        /// currentWorld supplies the alpha applied to the renderers; nextWorld is the target
        /// position and scale of the running slide.
        /// </summary>
        private WorldParameters currentWorld;
        private WorldParameters nextWorld;
        private WorldPosition worldPosition;
        private WorldPosition nextWorldPosition;

        /**
         * It is necessary to know which hidden world should we move or can't move.
         * In some logical cases, user can press right/left buttuns two or more times.
         * 
         * Example:
         *      there are three lists (one for each world). The first list contains left, center, and right worlds.
         *      Both, the second and the third list, contains two worlds: center and hidden. 
         *      The position of hidden world is different.
         *      The hidden order shows when it's needed to move that hidden world.
         *      
         * Hidden order:
         *      [(1)left, center, right] (2)[different world, center] (3)[different world, center] -> after click on left
         *      [left, center, right] (1)[different world, center] (2)[different world, center] -> after second click on left
         *      The last command will be ignore, because there isn't a world, that can move behind the left world. 
         * */
        private int hiddenOrder;
        /// <summary>
        /// True while the image is animating; move requests are ignored and readyForClick is false
        /// until it clears.
        /// </summary>
        private bool update;

        /// <summary>
        /// Lerp fraction for the next frame; it grows 1.2× each frame and is reset when a slide
        /// ends.
        /// </summary>
        private float factor = Time.deltaTime * 8;

        /// <summary>
        /// The image is placed directly in its starting slot without animation.
        /// </summary>
        public World(GameObject world, WorldPosition worldPosition)
        {
            this.world = world;
            this.worldPosition = worldPosition;
            rightWorld = new WorldParameters(new Vector3(3.45f, 0), new Vector3(0.5f, 0.5f, 1), 0.7f);
            centerWorld = new WorldParameters(Vector3.zero, Vector3.one, 1f);
            leftWorld = new WorldParameters(new Vector3(-3.45f, 0), new Vector3(0.5f, 0.5f, 1), 0.7f);
            rightHiddenWorld = new WorldParameters(new Vector3(3.45f, 0), Vector3.zero, 0f);
            leftHiddenWorld = new WorldParameters(new Vector3(-3.45f, 0), Vector3.zero, 0f);

            currentWorld = getWorldParameters(worldPosition);
            this.world.transform.localPosition = currentWorld.position;
            this.world.transform.localScale = currentWorld.scale;
            worldRenderers = world.GetComponentsInChildren<SpriteRenderer>();
            changeWorldRenderersAlpha();
        }

        public void onUpdate()
        {
            if (update)
            {
                Vector3 nWorldPosition = nextWorld.position;
                Vector3 nWorldScale = nextWorld.scale;
                float nWorldAlpha = nextWorld.alpha;
                // The slide ends once the scale is within 0.01 of the target and the alpha check
                // passes; the slot is then committed and factor reset.
                if (Vector3.Distance(world.transform.localScale, nWorldScale) < 0.01f)
                {
                    if (worldRenderers[0].color.a - nWorldAlpha < 0.01f)
                    {
                        worldPosition = nextWorldPosition;
                        update = false;
                        factor = Time.deltaTime * 8;
                        return;
                    }
                }

                // Because factor grows each frame, the slide accelerates; starting from 0.128, it
                // passes 1 after 12 frames, when Lerp reaches the target outright.
                Vector3 position = Vector3.Lerp(world.transform.localPosition, nWorldPosition, factor);
                Vector3 scale = Vector3.Lerp(world.transform.localScale, nWorldScale, factor);

                world.transform.localPosition = position;
                world.transform.localScale = scale;
                changeWorldRenderersAlpha();
                factor *= 1.2f;
            }
        }

        /// <summary>
        /// Shifts this image one slot to the right. A hidden-right image stays hidden and raises
        /// hiddenOrder. A hidden-left one comes out to LEFT only when hiddenOrder is 0, otherwise
        /// it lowers the count.
        /// </summary>
        public void moveToLeft()
        {
            if (!update)
            {
                switch (worldPosition)
                {
                    case WorldPosition.LEFT: nextWorldPosition = WorldPosition.CENTER; break;
                    case WorldPosition.CENTER: nextWorldPosition = WorldPosition.RIGHT; break;
                    case WorldPosition.RIGHT: nextWorldPosition = WorldPosition.HIDDEN_RIGHT; break;
                    case WorldPosition.HIDDENT_LEFT:
                        if (hiddenOrder == 0)
                        {
                            nextWorldPosition = WorldPosition.LEFT;
                        }
                        else
                        {
                            hiddenOrder--;
                            nextWorldPosition = WorldPosition.HIDDENT_LEFT;
                        }
                        break;
                    case WorldPosition.HIDDEN_RIGHT:
                        nextWorldPosition = WorldPosition.HIDDEN_RIGHT;
                        hiddenOrder++;
                        break;
                }
                nextWorld = getWorldParameters(nextWorldPosition);
                // Because currentWorld becomes the target here, the first animated frame sets
                // alpha to its final value; only position and scale are eased.
                currentWorld = nextWorld;
                update = true;
            }
        }

        /// <summary>
        /// Mirror of moveToLeft: shifts one slot left, with the hidden-left and hidden-right roles
        /// swapped.
        /// </summary>
        public void moveToRight()
        {
            if (!update)
            {
                switch (worldPosition)
                {
                    case WorldPosition.LEFT: nextWorldPosition = WorldPosition.HIDDENT_LEFT; break;
                    case WorldPosition.CENTER: nextWorldPosition = WorldPosition.LEFT; break;
                    case WorldPosition.RIGHT: nextWorldPosition = WorldPosition.CENTER; break;
                    case WorldPosition.HIDDENT_LEFT:
                        nextWorldPosition = WorldPosition.HIDDENT_LEFT;
                        hiddenOrder++;
                        break;
                    case WorldPosition.HIDDEN_RIGHT:
                        if (hiddenOrder == 0)
                        {
                            nextWorldPosition = WorldPosition.RIGHT;
                        }
                        else
                        {
                            hiddenOrder--;
                            nextWorldPosition = WorldPosition.HIDDEN_RIGHT;
                        }
                        break;
                }
                nextWorld = getWorldParameters(nextWorldPosition);
                currentWorld = nextWorld;
                update = true;
            }
        }

        public bool getUpdate()
        {
            return update;
        }

        public WorldPosition getWorldPosition()
        {
            return worldPosition;
        }

        private void changeWorldRenderersAlpha()
        {
            for (int i = 0; i < worldRenderers.Length; i++)
            {
                ColorChanger.setAlpha(worldRenderers[i], currentWorld.alpha);
            }
        }

        /// <summary>
        /// Returns null for a value outside the five slots.
        /// </summary>
        private WorldParameters getWorldParameters(WorldPosition worldPosition)
        {
            switch (worldPosition)
            {
                case WorldPosition.LEFT: return leftWorld;
                case WorldPosition.CENTER: return centerWorld;
                case WorldPosition.RIGHT: return rightWorld;
                case WorldPosition.HIDDENT_LEFT: return leftHiddenWorld;
                case WorldPosition.HIDDEN_RIGHT: return rightHiddenWorld;
            }
            return null;
        }

        /// <summary>
        /// Preset for a slot: local position, local scale and renderer alpha; hidden slots use
        /// scale 0 and alpha 0.
        /// </summary>
        private class WorldParameters
        {
            public Vector3 position;
            public Vector3 scale;
            public float alpha;

            public WorldParameters(Vector3 position, Vector3 scale, float alpha)
            {
                this.position = position;
                this.scale = scale;
                this.alpha = alpha;
            }
        }
    }
}
