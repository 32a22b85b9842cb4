/*
 * Drives one letter button: it keeps its letter both as an index (value, 0–25) and as a string
 * (str_value), and draws the matching SP_Texts sprite. On a tap release it passes the letter and
 * buttonId to layerPlayBehaviour.WriteNextText. Either setter keeps the pair in step, saves the
 * letter under buttonId through GameDatas, and shows the button. Update polls the pointer and ends
 * the show animation after 0.5 s. PrepareResources must run before any of these.
 */
using UnityEngine;

public class ButtonCharBehaviour : MonoBehaviour
{
    public GameObject 
    OBJ_GameControl,
    OBJ_Layer_Play,
    OBJ_Text;
    private GameController
    gameController;
    private GameDatas
    gameDatas;
    private LayerPlayBehaviour
    layerPlayBehaviour;
    private Collider2D
    COL2_Btn;
    private SpriteRenderer
    SPR_Btn,
    SPR_Text;
    private Animator
    AMR_Btn;

    public Sprite
    SP_Btn;

    /// <summary>
    /// value is the letter index 0–25 into SP_Texts, or -1 until set. buttonId is the key for this
    /// button's saved letter and is what boxes record as their source.
    /// </summary>
    public int
    value = -1,
    buttonId;

    public string
    str_value = string.Empty;

    public bool
    isReady;

    private bool
    isTouch;

    private Vector2
    VEC2_Normal,
    VEC2_Touch;

    /// <summary>
    /// How long status 1 stays before Update returns it to 0.
    /// </summary>
    private float
    timeShow = 0.5f;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Taps count only while the play layer is at layer 0 and the button is shown.
        if(layerPlayBehaviour.currentLayer == 0 && isReady)
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnButton(touchPos);
        }

        if (AMR_Btn.GetInteger("status") == 1)
        {
            timeShow -= Time.deltaTime;
            if (timeShow <= 0f)
            {
                AMR_Btn.SetInteger("status", 0);
                timeShow = 0.5f;
            }
        }
	}

    public void PrepareResources()
    {
        //gameControll
        gameController = OBJ_GameControl.GetComponent<GameController>();
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        //Layer_Play
        layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
        //Button
        COL2_Btn = this.gameObject.GetComponent<Collider2D>();
        SPR_Btn = this.gameObject.GetComponent<SpriteRenderer>();
        //Text
        SPR_Text = OBJ_Text.GetComponent<SpriteRenderer>();
        //Animator
        AMR_Btn = this.gameObject.GetComponent<Animator>();

        //Vector
        VEC2_Normal = new Vector2(this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y);
        // The touch scale is 90 % of the scale captured here, so this must run while the button is
        // unpressed.
        VEC2_Touch = new Vector2(VEC2_Normal.x * 0.9f, VEC2_Normal.y * 0.9f);
    }

    public void TouchButton()
    {
        // The guard keeps the sound and shrink to once per press.
        if (!isTouch)
        {
            gameController.SoundButton();
            this.gameObject.transform.localScale = VEC2_Touch;
            SPR_Btn.color = gameController.CLR_BTN_Touch; 
            isTouch = true;
        }
    }

    public void ReleaseButton()
    {
        if (isTouch)
        {
            this.gameObject.transform.localScale = VEC2_Normal;
            SPR_Btn.color = gameController.CLR_BTN_Normal;
            isTouch = false;
        }
    }

    private void TouchOnButton(Vector2 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (COL2_Btn == Physics2D.OverlapPoint(touchPos))
            {
                TouchButton();
            }
        }

        // Release always restores the look. The letter is sent whenever the pointer is released
        // over this button, whether or not the press started on it.
        if (Input.GetMouseButtonUp(0))
        {
            ReleaseButton();
            if (COL2_Btn == Physics2D.OverlapPoint(touchPos))
            {
                layerPlayBehaviour.WriteNextText(str_value, buttonId);
            }
        }


    }

    public void HideButton()
    {
        // value and str_value are kept, so ShowButton can later display the same letter again.
        isReady = false;
        SPR_Btn.sprite = null;
        SPR_Text.sprite = null;
    }

    public void ShowButton()
    {
        isReady = true;
        SPR_Btn.sprite = SP_Btn;
        // value must already hold a valid SP_Texts index.
        SPR_Text.sprite = gameController.SP_Texts[value];
    }

    public void SetButtonValueByInt(int id)
    {
        value = id;

        // Ids 0–25 map to "a"–"z", e.g. 2 gives "c"; other ids leave str_value as it was.
        if (value == 0)
        {
            str_value = "a";
        }
        if (value == 1)
        {
            str_value = "b";
        }
        if (value == 2)
        {
            str_value = "c";
        }
        if (value == 3)
        {
            str_value = "d";
        }
        if (value == 4)
        {
            str_value = "e";
        }
        if (value == 5)
        {
            str_value = "f";
        }
        if (value == 6)
        {
            str_value = "g";
        }
        if (value == 7)
        {
            str_value = "h";
        }
        if (value == 8)
        {
            str_value = "i";
        }
        if (value == 9)
        {
            str_value = "j";
        }
        if (value == 10)
        {
            str_value = "k";
        }
        if (value == 11)
        {
            str_value = "l";
        }
        if (value == 12)
        {
            str_value = "m";
        }
        if (value == 13)
        {
            str_value = "n";
        }
        if (value == 14)
        {
            str_value = "o";
        }
        if (value == 15)
        {
            str_value = "p";
        }
        if (value == 16)
        {
            str_value = "q";
        }
        if (value == 17)
        {
            str_value = "r";
        }
        if (value == 18)
        {
            str_value = "s";
        }
        if (value == 19)
        {
            str_value = "t";
        }
        if (value == 20)
        {
            str_value = "u";
        }
        if (value == 21)
        {
            str_value = "v";
        }
        if (value == 22)
        {
            str_value = "w";
        }
        if (value == 23)
        {
            str_value = "x";
        }
        if (value == 24)
        {
            str_value = "y";
        }
        if (value == 25)
        {
            str_value = "z";
        }

        // The letter is saved under buttonId, and then the button is shown and armed.
        gameDatas.setButtonsValue(buttonId, str_value);
        gameDatas.saveDatas();

        isReady = true;
        SPR_Btn.sprite = SP_Btn;
        SPR_Text.sprite = gameController.SP_Texts[value];
    }

    public void SetButtonValueByString(string str)
    {
        // The string is lowercased first, so "C" and "c" both give 2; strings outside a–z leave
        // value as it was.
        str_value = str.ToLower();

        if (str_value == "a")
        {
            value = 0;
        }
        if (str_value == "b")
        {
            value = 1;
        }
        if (str_value == "c")
        {
            value = 2;
        }
        if (str_value == "d")
        {
            value = 3;
        }
        if (str_value == "e")
        {
            value = 4;
        }
        if (str_value == "f")
        {
            value = 5;
        }
        if (str_value == "g")
        {
            value = 6;
        }
        if (str_value == "h")
        {
            value = 7;
        }
        if (str_value == "i")
        {
            value = 8;
        }
        if (str_value == "j")
        {
            value = 9;
        }
        if (str_value == "k")
        {
            value = 10;
        }
        if (str_value == "l")
        {
            value = 11;
        }
        if (str_value == "m")
        {
            value = 12;
        }
        if (str_value == "n")
        {
            value = 13;
        }
        if (str_value == "o")
        {
            value = 14;
        }
        if (str_value == "p")
        {
            value = 15;
        }
        if (str_value == "q")
        {
            value = 16;
        }
        if (str_value == "r")
        {
            value = 17;
        }
        if (str_value == "s")
        {
            value = 18;
        }
        if (str_value == "t")
        {
            value = 19;
        }
        if (str_value == "u")
        {
            value = 20;
        }
        if (str_value == "v")
        {
            value = 21;
        }
        if (str_value == "w")
        {
            value = 22;
        }
        if (str_value == "x")
        {
            value = 23;
        }
        if (str_value == "y")
        {
            value = 24;
        }
        if (str_value == "z")
        {
            value = 25;
        }

        gameDatas.setButtonsValue(buttonId, str_value);
        gameDatas.saveDatas();

        isReady = true;
        SPR_Btn.sprite = SP_Btn;
        SPR_Text.sprite = gameController.SP_Texts[value];
    }

    public void ActionShow()
    {
        // The timer is not restarted here; Update refills it to 0.5 each time a show ends, so a
        // call made while status is already 1 ends with the running countdown.
        AMR_Btn.SetInteger("status", 1);
    }
}
