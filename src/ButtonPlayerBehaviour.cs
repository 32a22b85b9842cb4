/*
 * Drives one entry on the knowledge layer. ResetButton binds it to a playerId, fits that portrait
 * into a 0.8 by 1 area, and picks a rank sprite from the saved question status. If the id is at or
 * past maxId, it blanks and disarms the button instead. While the button is armed and the
 * knowledge layer is at layer 0, Update tracks the pointer for press feedback. A release over the
 * button opens the play layer in knowledge mode for that id and turns the knowledge layer off.
 * PrepareResources must run first.
 */
using UnityEngine;

public class ButtonPlayerBehaviour : MonoBehaviour
{
    public GameObject 
    OBJ_GameControl,
    OBJ_Layer_Knowledge,
    OBJ_Layer_Play,
    OBJ_Player,
    OBJ_Rank;

    private GameController
    gameController;

    private GameDatas
    gameDatas;

    private LayerKnowledgeBehaviour
    layerKnowledgeBehaviour;

    private LayerPlayBehaviour 
    layerPlayBehaviour;

    private Collider2D
    COL2_ButtonPlayer;

    private SpriteRenderer
    SPR_Player,
    SPR_Rank;

    public bool
    isReady;

    private bool
    isTouch;

    public int
    playerId;

    /// <summary>
    /// Scales that fit the portrait into button_width by button_height world units.
    /// </summary>
    private float
    scale_x,
    scale_y;

    private float
    button_width = 0.8f,
    button_height = 1f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isReady && layerKnowledgeBehaviour.currentLayer == 0)
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnButtons(touchPos);
        }

	}

    public void PrepareResources()
    {
        //gameControll
        gameController = OBJ_GameControl.GetComponent<GameController>();
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        //Layer_Knowledge
        layerKnowledgeBehaviour = OBJ_Layer_Knowledge.GetComponent<LayerKnowledgeBehaviour>();
        //Layer_Play
        layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
        //Player
        COL2_ButtonPlayer = this.gameObject.GetComponent<Collider2D>();
        //SpritRenderer
        SPR_Player = OBJ_Player.GetComponent<SpriteRenderer>();
        SPR_Rank = OBJ_Rank.GetComponent<SpriteRenderer>();
    }

    public void ResetButton(int id)
    {
        playerId = id;
        
        // Ids at or above layerKnowledgeBehaviour.maxId blank and disarm the button.
        if(playerId < layerKnowledgeBehaviour.maxId)
        {
            SPR_Player.sprite = gameController.SP_Players[playerId];
            // The scale is the target size over the sprite size, e.g. a 1.6 by 2 sprite gives
            // (0.5, 0.5) and fills 0.8 by 1.
            scale_x = button_width / gameController.SP_Players[playerId].bounds.size.x;
            scale_y = button_height / gameController.SP_Players[playerId].bounds.size.y;
            OBJ_Player.transform.localScale = new Vector2(scale_x, scale_y);

            // The saved status picks the rank: 0 gives 0, 1 gives 1, 2–3 give 2, 4–5 give 3, and 6
            // and up give 4; a negative status keeps the previous sprite.
            if (gameDatas.getQuestionStatus(playerId) == 0)
            {
                SPR_Rank.sprite = gameController.SP_Ranks[0];
            }else if (gameDatas.getQuestionStatus(playerId) == 1) 
            {
                SPR_Rank.sprite = gameController.SP_Ranks[1];
            }
            else if (gameDatas.getQuestionStatus(playerId) >= 2 && gameDatas.getQuestionStatus(playerId) <= 3)
            {
            SPR_Rank.sprite = gameController.SP_Ranks[2];
            }
            else if (gameDatas.getQuestionStatus(playerId) >= 4 && gameDatas.getQuestionStatus(playerId) <= 5)
            {
            SPR_Rank.sprite = gameController.SP_Ranks[3];
            }
            else if (gameDatas.getQuestionStatus(playerId) >= 6)
            {
            SPR_Rank.sprite = gameController.SP_Ranks[4];
            }
                
           
            isReady = true;
        }else{
            SPR_Player.sprite = null;
            SPR_Rank.sprite = null;
            isReady = false;
        }

    }

    private void TouchButton()
    {
        if (!isTouch)
        {
            gameController.SoundButton();
            SPR_Player.color = gameController.CLR_BTN_Touch;
            isTouch = true;
        }
    }

    private void ReleaseButton()
    {
        if (isTouch)
        {
            SPR_Player.color = gameController.CLR_BTN_Normal;
            isTouch = false;
        }
    }

    private void TouchOnButtons(Vector2 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (COL2_ButtonPlayer == Physics2D.OverlapPoint(touchPos))
            {
                TouchButton();
            }
        }

        // While the button is held, the look follows the pointer: sliding off releases it, and
        // sliding back touches it again, which replays the sound.
        if (Input.GetMouseButton(0))
        {
            if (COL2_ButtonPlayer == Physics2D.OverlapPoint(touchPos))
            {
                TouchButton();
            } else {
                ReleaseButton();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            ReleaseButton();
            if (COL2_ButtonPlayer == Physics2D.OverlapPoint(touchPos))
            {
                gameController.HideBannerAd();
                OBJ_Layer_Play.SetActive(true);
                // The play layer is moved to the world origin before it is set up.
                OBJ_Layer_Play.transform.position = Vector2.zero;
                // currentLayer 2 stops boxes and letter buttons from polling. isKnowledge is set
                // before ResetLayer and ShowKnowledge, so boxes skip saving revealed letters.
                layerPlayBehaviour.currentLayer=2;
                layerPlayBehaviour.isKnowledge = true;
                layerPlayBehaviour.ResetLayer();
                layerPlayBehaviour.ShowKnowledge(playerId);
                // The knowledge layer is turned off only after the play layer is set up.
                OBJ_Layer_Knowledge.SetActive(false);
            }
        }
    }
}
