/*
 * Gives a plain button press feedback. TouchButton plays the button sound and applies the touch
 * colour, and ReleaseButton restores the normal colour; isTouch keeps each to once per press.
 * PrepareResources must run first, because it fetches the GameController and SpriteRenderer.
 */
using UnityEngine;

public class ButtonBehaviour : MonoBehaviour
{
    public GameObject 
    OBJ_GameControl;
   
    private GameController
    gameController;

    private SpriteRenderer
    SPR_Button;

    private bool
    isTouch;

    public void PrepareResources()
    {
        //gameControll
        gameController = OBJ_GameControl.GetComponent<GameController>();
        //Button
        SPR_Button = this.gameObject.GetComponent<SpriteRenderer>();
    }

    public void TouchButton()
    {
        if (!isTouch)
        {
            gameController.SoundButton();
            SPR_Button.color = gameController.CLR_BTN_Touch;
            isTouch = true;
        }
    }

    public void ReleaseButton()
    {
        if (isTouch)
        {
            SPR_Button.color = gameController.CLR_BTN_Normal;
            isTouch = false;
        }
    }
    
}
