/*
 * Runs the main menu. It reads touches on the play, knowledge, option and get-diamond buttons and
 * opens the matching layer, and the Escape key opens the confirm layer along with an interstitial
 * ad. To open another layer it hides the menu buttons or disables the menu, sets currentLayer to 1
 * so the menu ignores input, moves the new layer to the origin and puts that layer into its
 * half-second cooldown. Other layers hand control back by setting this currentLayer to 2, which
 * counts down timecharge and then reenables input. PrepareResources must run before Update.
 */
using UnityEngine;

public class LayerMenuBehaviour : MonoBehaviour {
    public GameObject OBJ_GameControl;
    public GameObject OBJ_Layer_Play;
    public GameObject OBJ_Layer_Knowledge;
    public GameObject OBJ_Layer_Option;
    public GameObject OBJ_Layer_Confirm;

    public GameObject BTN_Play;
    public GameObject BTN_Knowledge;
    public GameObject BTN_Option;
    public GameObject BTN_GetDiamond;

    private GameController gameController;
    private GameDatas gameDatas;
    private LayerPlayBehaviour layerPlayBehaviour;    
    private LayerKnowledgeBehaviour layerKnowledgeBehaviour;
    private LayerOptionBehaviour layerOptionBehaviour;
    private LayerConfirmBehaviour layerConfirmBehaviour;

    private ButtonBehaviour buttonBehaviour_Play;
    private ButtonBehaviour buttonBehaviour_Knowledge;
    private ButtonBehaviour buttonBehaviour_Option;
    private ButtonBehaviour buttonBehaviour_GetDiamond;

    private Collider2D COL2_BTN_Play;
    private Collider2D COL2_BTN_Knowledge;
    private Collider2D COL2_BTN_Option;
    private Collider2D COL2_BTN_GetDiamond;

    /// <summary>
    /// 0 reads touches and Escape, and any other value ignores them; 2 also counts down timecharge
    /// and then returns to 0.
    /// </summary>
    public int currentLayer = 0;
    private float timecharge = 0.5f;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (currentLayer == 0){
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnButtons(touchPos);

            // Escape is read only while the menu accepts input, and it sets currentLayer to 1, so
            // a second Escape cannot open the confirm layer again on top of itself.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                //Escape
                OBJ_Layer_Confirm.SetActive(true);
                OBJ_Layer_Confirm.transform.position = Vector2.zero;
                // The confirm layer is refreshed with code 10 here and with code 8 when no
                // questions remain.
                layerConfirmBehaviour.RefreshLayer(10);
                this.currentLayer = 1;
                gameController.ShowInterstitialAd();
            }
        }
        if (currentLayer == 2){
            timecharge -= Time.deltaTime;
            if (timecharge <= 0){
                currentLayer = 0;
                timecharge = 0.5f;
            }
        }
    }
    /// <summary>
    /// Unlike the other layers, this does not move its own object, so the menu stays where the
    /// scene placed it.
    /// </summary>
    public void PrepareResources()
    {
        gameController = OBJ_GameControl.GetComponent<GameController>();
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
        layerKnowledgeBehaviour = OBJ_Layer_Knowledge.GetComponent<LayerKnowledgeBehaviour>();
        layerOptionBehaviour = OBJ_Layer_Option.GetComponent<LayerOptionBehaviour>();
        layerConfirmBehaviour = OBJ_Layer_Confirm.GetComponent<LayerConfirmBehaviour>();

        buttonBehaviour_Play = BTN_Play.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Knowledge = BTN_Knowledge.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Option = BTN_Option.GetComponent<ButtonBehaviour>();
        buttonBehaviour_GetDiamond = BTN_GetDiamond.GetComponent<ButtonBehaviour>();

        //RESETTING BUTTONS
        buttonBehaviour_Play.PrepareResources();
        buttonBehaviour_Knowledge.PrepareResources();
        buttonBehaviour_Option.PrepareResources();
        buttonBehaviour_GetDiamond.PrepareResources();

        COL2_BTN_Play = BTN_Play.GetComponent<Collider2D>();
        COL2_BTN_Knowledge = BTN_Knowledge.GetComponent<Collider2D>();
        COL2_BTN_Option = BTN_Option.GetComponent<Collider2D>();
        COL2_BTN_GetDiamond = BTN_GetDiamond.GetComponent<Collider2D>();
    }
    /// <summary>
    /// HideObject and ShowObject toggle only the four buttons; the menu object stays active and
    /// keeps running Update.
    /// </summary>
    public void HideObject(){
        BTN_GetDiamond.SetActive(false);
        BTN_Knowledge.SetActive(false);
        BTN_Option.SetActive(false);
        BTN_Play.SetActive(false);
    }
    public void ShowObject(){
        BTN_GetDiamond.SetActive(true);
        BTN_Knowledge.SetActive(true);
        BTN_Option.SetActive(true);
        BTN_Play.SetActive(true);
    }
    void TouchOnButtons(Vector3 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (COL2_BTN_GetDiamond == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_GetDiamond.TouchButton(); }
            if (COL2_BTN_Knowledge == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Knowledge.TouchButton(); }
            if (COL2_BTN_Option == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Option.TouchButton(); }
            if (COL2_BTN_Play == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Play.TouchButton(); }
        }
        if (Input.GetMouseButton(0))
        {
            if (COL2_BTN_GetDiamond == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_GetDiamond.TouchButton(); }
            else
            { buttonBehaviour_GetDiamond.ReleaseButton(); }
            if (COL2_BTN_Knowledge == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Knowledge.TouchButton(); }
            else
            { buttonBehaviour_Knowledge.ReleaseButton(); }
            if (COL2_BTN_Option == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Option.TouchButton(); }
            else
            { buttonBehaviour_Option.ReleaseButton(); }
            if (COL2_BTN_Play == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Play.TouchButton(); }
            else
            { buttonBehaviour_Play.ReleaseButton(); }
        }
        // Release first clears every highlight and then fires the action of the button still under
        // the pointer, so dragging off a button before letting go cancels it.
        if (Input.GetMouseButtonUp(0))
        {
            buttonBehaviour_GetDiamond.ReleaseButton();
            buttonBehaviour_Knowledge.ReleaseButton();
            buttonBehaviour_Option.ReleaseButton();
            buttonBehaviour_Play.ReleaseButton();
            if (COL2_BTN_GetDiamond == Physics2D.OverlapPoint(touchPos))
            {
                // Get-diamond only starts a rewarded video; currentLayer is unchanged, so the menu
                // keeps reading touches meanwhile.
                gameController.ShowRewardedVideo();
            }
            if (COL2_BTN_Knowledge == Physics2D.OverlapPoint(touchPos))
            {
                HideObject();
                this.currentLayer = 1;
                OBJ_Layer_Knowledge.SetActive(true);
                OBJ_Layer_Knowledge.transform.position = Vector2.zero;
                // The knowledge layer starts in its half-second cooldown and recounts its ranks
                // each time it opens.
                layerKnowledgeBehaviour.currentLayer = 2;
                layerKnowledgeBehaviour.RefreshLayer();
            }
            if (COL2_BTN_Option == Physics2D.OverlapPoint(touchPos))
            {
                // Option is the only menu action that shows a banner ad; the knowledge layer's
                // back button hides it.
                gameController.ShowBannerAd();
                HideObject();
                this.currentLayer = 1;
                OBJ_Layer_Option.SetActive(true);
                OBJ_Layer_Option.transform.position = Vector2.zero;
                layerOptionBehaviour.currentLayer = 2;
                layerOptionBehaviour.RefreshLayer();
            }
            if (COL2_BTN_Play == Physics2D.OverlapPoint(touchPos))
            {
                // Play needs at least one entry in available_Question. Otherwise the confirm layer
                // opens with code 8 and the menu waits at currentLayer 1.
                if (gameDatas.available_Question.Count > 0) {
                    OBJ_Layer_Play.SetActive(true);
                    OBJ_Layer_Play.transform.position = Vector2.zero;
                    layerPlayBehaviour.isKnowledge = false;
                    layerPlayBehaviour.currentLayer = 2;
                    layerPlayBehaviour.ResetLayer();
                    // The whole menu object is disabled while playing, so its Update stops until
                    // something reactivates it.
                    this.gameObject.SetActive(false);
                }else
                {
                    this.currentLayer = 1;
                    OBJ_Layer_Confirm.SetActive(true);
                    OBJ_Layer_Confirm.transform.position = Vector2.zero;
                    layerConfirmBehaviour.currentLayer = 2;
                    layerConfirmBehaviour.RefreshLayer(8);
                }
            }
        }
    }    
}
