/*
 * Runs the results screen shown after a question. It reads touches on the next, video and share
 * buttons, sets the title sprite from the status of the question just played, and then hands
 * control back to the play layer or on to the message layer. The currentLayer field gates input:
 * Update reads touches only at 0, and at 2 it counts down half a second before returning to 0.
 * PrepareResources must run before Update or RefreshLayer, because it fills every cached component
 * those use.
 */
using UnityEngine;

public class LayerFinishBehaviour : MonoBehaviour {
    public GameObject OBJ_GameControl;
    public GameObject OBJ_Layer_Play;
    public GameObject OBJ_Layer_Message;
    public GameObject OBJ_Title;

    public GameObject BTN_Next;
    public GameObject BTN_Video;
    public GameObject BTN_Share_FB;

    private GameController gameController;
    private GameDatas gameDatas;
    private LayerPlayBehaviour layerPlayBehaviour;
    private LayerMessageBehaviour layerMessageBehaviour;

    private ButtonBehaviour buttonBehaviour_Next;
    private ButtonBehaviour buttonBehaviour_Video;
    private ButtonBehaviour buttonBehaviour_Share_FB;

    private Collider2D COL2_BTN_Next;
    private Collider2D COL2_BTN_Video;
    private Collider2D COL2_BTN_Share_FB;

    private SpriteRenderer SPR_OBJ_Title;
    private SpriteRenderer SPR_OBJ_Congrate;
    public Sprite[] SP_OBJ_Title;

    /// <summary>
    /// Set to true by the message layer when it gets result code 0 while its backId is 1;
    /// RefreshLayer then hides the video button.
    /// </summary>
    public bool isVideo;
    /// <summary>
    /// 0 reads touches and any other value ignores them; 2 also runs the timeCharge countdown that
    /// drops back to 0.
    /// </summary>
    public int currentLayer = 0;
    private float timeCharge = 0.5f;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (currentLayer == 0){
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnButtons(touchPos);
        }
        if (currentLayer == 2){
            timeCharge -= Time.deltaTime;
            // At 60 frames per second, about 30 frames pass before input returns; timeCharge is
            // reset to 0.5 so the next cooldown starts full.
            if (timeCharge <= 0){
                currentLayer = 0;
                timeCharge = 0.5f;
            }
        }
    }
    public void PrepareResources(){
        gameController = OBJ_GameControl.GetComponent<GameController>();
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
        layerMessageBehaviour = OBJ_Layer_Message.GetComponent<LayerMessageBehaviour>();

        buttonBehaviour_Next = BTN_Next.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Video = BTN_Video.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Share_FB = BTN_Share_FB.GetComponent<ButtonBehaviour>();

        buttonBehaviour_Next.PrepareResources();
        buttonBehaviour_Share_FB.PrepareResources();
        buttonBehaviour_Video.PrepareResources();

        COL2_BTN_Next = BTN_Next.GetComponent<Collider2D>();
        COL2_BTN_Video = BTN_Video.GetComponent<Collider2D>();
        COL2_BTN_Share_FB = BTN_Share_FB.GetComponent<Collider2D>();

        SPR_OBJ_Title = OBJ_Title.GetComponent<SpriteRenderer>();

        // Parks the layer at (10, 0), away from the origin where the menu places the layers it
        // opens.
        gameObject.transform.position = new Vector2(10, 0);
    }
    public void RefreshLayer(){        
        if (isVideo){
            BTN_Video.SetActive(false);
        }else {
            BTN_Video.SetActive(true);
        }        
        //Update Title
        if (gameDatas.getQuestionStatus(layerPlayBehaviour.previousQues) == 1){
            // The title follows the status of the question just played: 1 picks sprite 0, 2 or 3
            // picks sprite 1, and 4 or more picks sprite 2. A status of 0 or less leaves the
            // previous sprite, so SP_OBJ_Title needs at least three entries.
            SPR_OBJ_Title.sprite = SP_OBJ_Title[0];
        }else if (gameDatas.getQuestionStatus(layerPlayBehaviour.previousQues) >= 2 && gameDatas.getQuestionStatus(layerPlayBehaviour.previousQues) <= 3){
            SPR_OBJ_Title.sprite = SP_OBJ_Title[1];
        }else if (gameDatas.getQuestionStatus(layerPlayBehaviour.previousQues) >= 4){
            SPR_OBJ_Title.sprite = SP_OBJ_Title[2];
        }
    }
    /// <summary>
    /// Press, hold and release form one gesture: a press highlights the button under the pointer,
    /// holding keeps only that button highlighted as the pointer moves, and the action fires only
    /// if the release is still over the same collider.
    /// </summary>
    void TouchOnButtons(Vector3 touchPos){
        if (Input.GetMouseButtonDown(0)){
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Next.TouchButton(); }
            if (COL2_BTN_Video == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Video.TouchButton(); }
            if (COL2_BTN_Share_FB == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Share_FB.TouchButton(); }
        }        
        if (Input.GetMouseButton(0)){
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Next.TouchButton(); }
            else
            { buttonBehaviour_Next.ReleaseButton(); }

            if (COL2_BTN_Video == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Video.TouchButton(); }
            else
            { buttonBehaviour_Video.ReleaseButton(); }

            if (COL2_BTN_Share_FB == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Share_FB.TouchButton(); }
            else
            { buttonBehaviour_Share_FB.ReleaseButton(); }
        }        
        // Every button is released first, so none stays highlighted when an action switches
        // layers.
        if (Input.GetMouseButtonUp(0)){
            buttonBehaviour_Next.ReleaseButton();
            buttonBehaviour_Video.ReleaseButton();
            buttonBehaviour_Share_FB.ReleaseButton();
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            { Next(); }
            if (COL2_BTN_Video == Physics2D.OverlapPoint(touchPos))
            { WatchVideo(); }
            if (COL2_BTN_Share_FB == Physics2D.OverlapPoint(touchPos))
            { ShareFB(); }
        }        
    }
    void Next(){
        // Puts the play layer into its half-second cooldown so it does not read touches right
        // after it is shown.
        layerPlayBehaviour.currentLayer = 2;
        layerPlayBehaviour.ShowObject();
        // When available_Question is empty, this calls BackToMenu instead of DefineNextQuestion.
        if (gameDatas.available_Question.Count > 0){
            layerPlayBehaviour.DefineNextQuestion();
        }else {
            layerPlayBehaviour.BackToMenu();
        }
        this.gameObject.SetActive(false);
    }
    void WatchVideo(){
        gameController.ShowRewardedVideo();
        // Blocks this screen's input until the message layer reports the video result. backId 1
        // makes that layer refresh this screen and restart its cooldown when OK is pressed.
        currentLayer = 1;
        layerMessageBehaviour.backId = 1;
    }
    void ShareFB(){
        gameController.FBShare();
    }
}
