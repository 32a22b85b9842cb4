/*
 * Drives one letter box: it holds the expected letter (question_value) and the placed letter
 * (answer_value), draws them with sprites from GameController, and keeps this box's saved entry in
 * GameDatas in step. PrepareResources must run before Update or any setter, because it fetches
 * every component they use. Each frame, Update polls the pointer for taps that clear a placed
 * letter. It also times the animator's show, win and fail states back to 0. SetQuestionValue,
 * SetAnswerValue and ResetValue change the questionLength and answerLength counters shared on
 * layerPlayBehaviour.
 */
using UnityEngine;

public class BoxBehaviour : MonoBehaviour
{
    public GameObject 
    OBJ_GameControl,
    OBJ_Layer_Play,
    OBJ_Text;

    private GameController
    gameController;
    
    /// <summary>
    /// question_value is the lowercased expected letter, or " " for a gap. answer_value is the
    /// placed letter: it is empty when unfilled, and "0" is what a cleared box saves.
    /// </summary>
    public string
    question_value = string.Empty,
    answer_value = string.Empty;

    public bool
    isReady;

    /// <summary>
    /// buttonId is the letter button whose letter fills this box, or -1 when there is none; boxId
    /// is the key for this box's saved entry and hint flag in GameDatas.
    /// </summary>
    public int
    buttonId = -1,
    boxId;

    private GameDatas
    gameDatas;

    private LayerPlayBehaviour
    layerPlayBehaviour;

    private Collider2D
    COL2_Box;

    private SpriteRenderer
    SPR_Box,
    SPR_Text;

    private Animator
    AMR_Box;

    public Sprite
    SP_Box;

    /// <summary>
    /// isTouch limits the press feedback to once per press; isHint locks a hinted letter so a tap
    /// cannot clear it.
    /// </summary>
    private bool
    isTouch,
    isHint;

    private Vector2
    VEC2_Normal,
    VEC2_Touch;

    /// <summary>
    /// Seconds that each animator status (1 show, 2 win, 3 fail) lasts before Update sets it back
    /// to 0.
    /// </summary>
    private float
    timeShow = 0.5f,
    timeWin = 1f,
    timeFail = 0.5f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The pointer is polled only while the play layer reports layer 0 and this box is a letter
        // slot, so gap boxes and the knowledge view (layer 2) ignore input.
        if(layerPlayBehaviour.currentLayer == 0 && isReady)
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnBox(touchPos);
        }

        // Each status counts down its own timer by frame time. At 60 fps a win (status 2, 1 s)
        // returns to 0 after about 60 frames, and its timer is refilled for the next use.
        if(AMR_Box.GetInteger("status") == 1)
        {
            timeShow -= Time.deltaTime;
            if(timeShow <= 0f)
            {
                AMR_Box.SetInteger("status", 0);
                timeShow = 0.5f;
            }
        }

        if(AMR_Box.GetInteger("status") == 2)
        {
            timeWin -= Time.deltaTime;
            if(timeWin <= 0f)
            {
                AMR_Box.SetInteger("status", 0);
                timeWin = 1f;
            }
        }

        if(AMR_Box.GetInteger("status") == 3)
        {
            timeFail -= Time.deltaTime;
            if(timeFail <= 0f)
            {
                AMR_Box.SetInteger("status", 0);
                timeFail = 0.5f;
            }
        }
	}

    public void PrepareResources()
    {
        //gameControll
        gameController = OBJ_GameControl.GetComponent<GameController>();
        // GameController and GameDatas are both read from OBJ_GameControl.
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        //Layer_Play
        layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
        //Box
        COL2_Box = this.gameObject.GetComponent<Collider2D>();
        SPR_Box = this.gameObject.GetComponent<SpriteRenderer>();
        //Text
        SPR_Text = OBJ_Text.GetComponent<SpriteRenderer>();
        //Box Animator
        AMR_Box = this.gameObject.GetComponent<Animator>();

        //Vector
        VEC2_Normal = new Vector2(this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y);
        // The normal scale is captured from the current localScale, so this must run while the box
        // is unpressed; the touch scale is 90 % of it, e.g. 1.2 becomes 1.08.
        VEC2_Touch = new Vector2(VEC2_Normal.x * 0.9f, VEC2_Normal.y *0.9f);
    }

    private void TouchOnBox(Vector2 touchPos)
    {
        // Press and release are tested separately: release always restores the look, but the
        // letter is cleared only if the press was on this box and the pointer is still over it.
        if(Input.GetMouseButtonDown(0))
        {
            // The press counts only when the collider Physics2D returns at the point is this box's
            // own.
            if(COL2_Box == Physics2D.OverlapPoint(touchPos))
            {
                TouchBox();
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            bool wasTouched = isTouch;
            ReleaseBox();
            if (wasTouched && COL2_Box == Physics2D.OverlapPoint(touchPos))
            {
                ResetValue();
            }
        }


    }

    public void ResetBox()
    {
        // Returns the box to an empty, inert slot; the question and answer counters on
        // layerPlayBehaviour are not changed here.
        isReady = false;
        isHint = false;
        question_value = string.Empty;
        answer_value = string.Empty;
        buttonId = -1;
        SPR_Text.color = Color.white;
        SPR_Text.sprite = null;
        SPR_Box.sprite = null;
    }

    public void TouchBox()
    {
        // The guard keeps the sound and shrink to once until ReleaseBox runs.
        if (!isTouch)
        {
            gameController.SoundButton();
            this.gameObject.transform.localScale = VEC2_Touch;
            SPR_Box.color = gameController.CLR_Box_Touch; 
            isTouch = true;
        }
    }

    public void ReleaseBox()
    {
        if (isTouch)
        {
            this.gameObject.transform.localScale = VEC2_Normal;
            SPR_Box.color = gameController.CLR_Box_Normal;
            isTouch = false;
        }
    }

    public void SetQuestionValue(string str)
    {
        isReady = true;
        question_value = str.ToLower();

        // A space marks a gap: it is pre-answered with " ", left not ready so it takes no touches,
        // and not added to questionLength. Any other letter, e.g. "A" becoming "a", gets the box
        // sprite and adds one to questionLength.
        if (question_value == " ")
        {
            answer_value = " ";
            isReady = false;
        }else{
            SPR_Box.sprite = SP_Box;
            layerPlayBehaviour.questionLength += 1;
        }

    }

    public void SetAnswerValue(string str, int btn_id)
    {
        answer_value = str.ToLower();
        buttonId = btn_id;

        // Letters a–z select SP_Texts 0–25, e.g. "c" gives index 2; any other value, such as "0"
        // or " ", leaves the text sprite as it was.
        if (answer_value == "a")
        {
            SPR_Text.sprite = gameController.SP_Texts[0];
        }
        if (answer_value == "b")
        {
            SPR_Text.sprite = gameController.SP_Texts[1];
        }
        if (answer_value == "c")
        {
            SPR_Text.sprite = gameController.SP_Texts[2];
        }
        if (answer_value == "d")
        {
            SPR_Text.sprite = gameController.SP_Texts[3];
        }
        if (answer_value == "e")
        {
            SPR_Text.sprite = gameController.SP_Texts[4];
        }
        if (answer_value == "f")
        {
            SPR_Text.sprite = gameController.SP_Texts[5];
        }
        if (answer_value == "g")
        {
            SPR_Text.sprite = gameController.SP_Texts[6];
        }
        if (answer_value == "h")
        {
            SPR_Text.sprite = gameController.SP_Texts[7];
        }
        if (answer_value == "i")
        {
            SPR_Text.sprite = gameController.SP_Texts[8];
        }
        if (answer_value == "j")
        {
            SPR_Text.sprite = gameController.SP_Texts[9];
        }
        if (answer_value == "k")
        {
            SPR_Text.sprite = gameController.SP_Texts[10];
        }
        if (answer_value == "l")
        {
            SPR_Text.sprite = gameController.SP_Texts[11];
        }
        if (answer_value == "m")
        {
            SPR_Text.sprite = gameController.SP_Texts[12];
        }
        if (answer_value == "n")
        {
            SPR_Text.sprite = gameController.SP_Texts[13];
        }
        if (answer_value == "o")
        {
            SPR_Text.sprite = gameController.SP_Texts[14];
        }
        if (answer_value == "p")
        {
            SPR_Text.sprite = gameController.SP_Texts[15];
        }
        if (answer_value == "q")
        {
            SPR_Text.sprite = gameController.SP_Texts[16];
        }
        if (answer_value == "r")
        {
            SPR_Text.sprite = gameController.SP_Texts[17];
        }
        if (answer_value == "s")
        {
            SPR_Text.sprite = gameController.SP_Texts[18];
        }
        if (answer_value == "t")
        {
            SPR_Text.sprite = gameController.SP_Texts[19];
        }
        if (answer_value == "u")
        {
            SPR_Text.sprite = gameController.SP_Texts[20];
        }
        if (answer_value == "v")
        {
            SPR_Text.sprite = gameController.SP_Texts[21];
        }
        if (answer_value == "w")
        {
            SPR_Text.sprite = gameController.SP_Texts[22];
        }
        if (answer_value == "x")
        {
            SPR_Text.sprite = gameController.SP_Texts[23];
        }
        if (answer_value == "y")
        {
            SPR_Text.sprite = gameController.SP_Texts[24];
        }
        if (answer_value == "z")
        {
            SPR_Text.sprite = gameController.SP_Texts[25];
        }


        // Any value except empty or "0" counts as a filled box, so a loaded "0" entry adds
        // nothing, while a space does add one.
        if (answer_value != string.Empty && answer_value != "0")
        {
           layerPlayBehaviour.answerLength += 1;
        }

        // Outside knowledge mode the entry is saved as "letter,button", e.g. "c,4"; letters
        // revealed in knowledge mode are not stored.
        if (!layerPlayBehaviour.isKnowledge)
        {
            string data = answer_value + "," + buttonId;
            gameDatas.setBoxsValue(boxId, data);
            gameDatas.saveDatas();
        }
    }

    public void SetBoxHint()
    {
        // Green text and isHint mark the letter as given by a hint, and ResetValue then will not
        // clear it.
        SPR_Text.color = Color.green;
        isHint = true;
        // The win animation and the saved flag happen only the first time this box is hinted;
        // later calls, with the flag already 1, only change the colour.
        if (gameDatas.getCurrentHint(boxId) == 0)
        {
            ActionWin();
            gameDatas.setCurrentHint(boxId, 1);
            gameDatas.saveDatas();
        }

    }

    public void SetBoxWrong()
    {
        ActionFail();
        // The red colour stays until ResetValue or ResetBox sets it back to white.
        SPR_Text.color = Color.red;
    }

    public void ShowKnowledge(int show)
    {
        // Gap boxes are not ready and are skipped.
        if (isReady)
        {
            // A show value of 0 displays SP_Texts[26], the entry after the 26 letters; any other
            // value reveals the question letter with button id -1.
            if (show == 0)
            {
                SPR_Text.sprite = gameController.SP_Texts[26];
            }
            else
            {
                SetAnswerValue(question_value, -1);
            }

        }
    }

    private void ResetValue()
    {
       
        // Only a filled, non-hint answer outside knowledge mode can be cleared by a tap.
        if (answer_value != string.Empty && answer_value != "0" && !isHint && !layerPlayBehaviour.isKnowledge)
        {
            layerPlayBehaviour.answerLength -= 1;
            answer_value = string.Empty;
            // EraserText receives the source button id before buttonId is reset on the next line,
            // so this order must stay.
            layerPlayBehaviour.EraserText(buttonId);
            buttonId = -1;
            SPR_Text.sprite = null;
            SPR_Text.color = Color.white;

        // buttonId is already -1 at this point, so the saved entry is "0,-1", which SetAnswerValue
        // would not count as filled.
        string data = "0" + "," + buttonId;
        gameDatas.setBoxsValue(boxId, data);
        gameDatas.saveDatas();
     
          
        }
        

    }

    //animation

    public void ActionShow()
    {
        // Each action method restarts its timer before setting the status, so a repeat call runs
        // the full duration again.
        timeShow = 0.5f;
        AMR_Box.SetInteger("status", 1);
    }

    public void ActionWin()
    {
        timeWin = 1f;
        AMR_Box.SetInteger("status", 2);
    }

    public void ActionFail()
    {
        timeFail = 0.5f;
        AMR_Box.SetInteger("status", 3);
    }

}
