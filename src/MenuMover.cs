/*
 * Slides the menu strip between three screens placed side by side. changeMenu picks a target x for
 * the requested screen and starts the motion. Each onUpdate call then eases the strip toward that
 * target until it is close enough to stop.
 */
using UnityEngine;

/**
 * This class moves menu, when player switch between them.
 * */
public class MenuMover
{
    public enum MenuState
    {
        MAIN, WORLD_CHOICE, LEVEL_CHOICE
    }

    /// <summary>
    /// One screen width; the main, world and level screens sit at x = 0, -12.8 and -25.6.
    /// </summary>
    private const float MENU_WIDTH = 12.8f;

    private GameObject movingMenu;

    private bool moveMenu;

    private Vector3 menuPosition;

    public MenuMover(MenuObjects menuObjects)
    {
        movingMenu = menuObjects.movingMenu;
    }

    public void onUpdate()
    {
        if (moveMenu)
        {
            // Lerp moves a fixed fraction of the remaining gap each frame; at deltaTime 0.016 that
            // fraction is 0.128, so the first frame of a 12.8 slide covers about 1.64.
            Vector3 position = Vector3.Lerp(movingMenu.transform.position, menuPosition, Time.deltaTime * 8);
            movingMenu.transform.position = position;
            // The motion stops within 0.001 of the target without snapping to it.
            if (Vector3.Distance(position, menuPosition) < 0.001f)
            {
                moveMenu = false;
            }
        }
    }

    public void changeMenu(MenuState menuState)
    {
        switch (menuState)
        {
            case MenuState.MAIN: menuPosition = new Vector3(0, 0); break;
            case MenuState.WORLD_CHOICE: menuPosition = new Vector3(-MENU_WIDTH, 0); break;
            case MenuState.LEVEL_CHOICE: menuPosition = new Vector3(-MENU_WIDTH * 2, 0); break;
        }
        // A new call during a slide just retargets it from the current position.
        moveMenu = true;
    }
}
