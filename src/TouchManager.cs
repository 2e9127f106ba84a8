/*
 * Each frame sets the player's up input true while any finger touches and false otherwise, hands
 * the object under the first finger to the pause controller when it lifts, and calls escape while
 * Escape is held outside the end of the game.
 */
using UnityEngine;

public class TouchManager{

    private PlayerBaseController playerController;
    private PauseController pauseController;

    public TouchManager(PlayerBaseController playerController, PauseController pauseController)
    {
        this.playerController = playerController;
        this.pauseController = pauseController;
    }
    
    public void onUpdate()
    {
        onTouchEvent();
        unityOnTouchEventMouse();
        unityOnTouchEventKeyboard();
    }
    
    private void onTouchEvent()
    {
        if (Input.touchCount > 0)
        {
            Touch finger = Input.GetTouch(0);
            Vector3 touchPosWorld = Camera.main.ScreenToWorldPoint(finger.position);
            Vector2 touchPosWorld2D = new Vector2(touchPosWorld.x, touchPosWorld.y);
            // A zero-direction ray only hits colliders at the touch point; with none, the hit's
            // transform is null and is passed on as null.
            Vector2 raycastDir = Vector2.zero;  
            //shoots raycast at the point where player touched the screen
            RaycastHit2D raycastHit2D = Physics2D.Raycast(touchPosWorld2D, raycastDir);
            
            if (finger.phase == TouchPhase.Ended)
            {
                pauseController.onButton(raycastHit2D.transform);
            }

            playerController.setUp(true);
        }
        else
        {
            playerController.setUp(false);
        }

        // GetKey is true on every frame the key is held, so escape runs repeatedly, not once per
        // press.
        if (Input.GetKey(KeyCode.Escape) && !GameController.endGame)
        {
            pauseController.escape();
        }        
    }
    
    private void unityOnTouchEventKeyboard()
    {
    }

    private void unityOnTouchEventMouse()
    {
    }

}
