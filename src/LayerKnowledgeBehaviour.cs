/*
 * Shows a paged overview of the questions. RefreshLayer tallies each question's status into S, A,
 * B, C and unknown counts and works out the page count, and RefreshPage assigns question ids to
 * the fixed pool of player buttons for the current page. Touches follow press, hold and release
 * over the back, share, previous and next buttons, and back returns control to the menu layer. As
 * in the other layers, currentLayer 0 reads touches and 2 runs a half-second cooldown back to 0.
 * PrepareResources must run first because it caches every component and sets the id range.
 */
using UnityEngine;

public class LayerKnowledgeBehaviour : MonoBehaviour {
    public GameObject OBJ_GameControl;
    public GameObject OBJ_Layer_Menu;
    public GameObject OBJ_Layer_Play;

    public GameObject BTN_Back;
    public GameObject BTN_Share;
    public GameObject BTN_Previous;
    public GameObject BTN_Next;
    public GameObject[] POOL_BTN_Players;

    public GUIText TXT_Page;
    public GUIText TXT_RankS;
    public GUIText TXT_RankA;
    public GUIText TXT_RankB;
    public GUIText TXT_RankC;
    public GUIText TXT_Unknow;

    private GameController gameController;
    private GameDatas gameDatas;
    private LayerMenuBehaviour layerMenuBehaviour;

    private ButtonBehaviour buttonBehaviour_Back;
    private ButtonBehaviour buttonBehaviour_Share;
    private ButtonBehaviour buttonBehaviour_Previous;
    private ButtonBehaviour buttonBehaviour_Next;

    private Collider2D COL2_BTN_Back;
    private Collider2D COL2_BTN_Share;
    private Collider2D COL2_BTN_Previous;
    private Collider2D COL2_BTN_Next;
    
    /// <summary>
    /// Half-open range of question ids shown, with minId inclusive and maxId exclusive;
    /// PrepareResources sets it to cover every entry of POOL_Questions.
    /// </summary>
    public int minId;
    public int maxId;
    /// <summary>
    /// Zero-based index of the shown page; the next and previous buttons keep it between 0 and
    /// totalPage - 1.
    /// </summary>
    public int page;
    private int totalPage;
    private int rankS;
    private int rankA;
    private int rankB;
    private int rankC;
    private int unknow;
    
    public int currentLayer = 0;
    private float timeCharge = 0.5f;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (currentLayer == 0)
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchOnButtons(touchPos);
        }
        if (currentLayer == 2){
            timeCharge -= Time.deltaTime;
            if (timeCharge <= 0){
                currentLayer = 0;
                timeCharge = 0.5f;
            }
        }
    }
    public void PrepareResources(){
        gameController = OBJ_GameControl.GetComponent<GameController>();
        gameDatas = OBJ_GameControl.GetComponent<GameDatas>();
        layerMenuBehaviour = OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour>();

        buttonBehaviour_Back = BTN_Back.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Share = BTN_Share.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Previous = BTN_Previous.GetComponent<ButtonBehaviour>();
        buttonBehaviour_Next = BTN_Next.GetComponent<ButtonBehaviour>();

        buttonBehaviour_Back.PrepareResources();
        buttonBehaviour_Share.PrepareResources();
        buttonBehaviour_Previous.PrepareResources();
        buttonBehaviour_Next.PrepareResources();
        // The player buttons are prepared once here; RefreshPage only reassigns their ids.
        for (int i = 0; i < POOL_BTN_Players.Length; i++)
        {
            POOL_BTN_Players[i].GetComponent<ButtonPlayerBehaviour>().PrepareResources();
        }
        COL2_BTN_Back = BTN_Back.GetComponent<Collider2D>();
        COL2_BTN_Share = BTN_Share.GetComponent<Collider2D>();
        COL2_BTN_Previous = BTN_Previous.GetComponent<Collider2D>();
        COL2_BTN_Next = BTN_Next.GetComponent<Collider2D>();
        minId = 0;
        maxId = gameDatas.POOL_Questions.Length;
        gameObject.transform.position = new Vector2(10, 0);
    }
    public void RefreshLayer(){
        // Every count restarts at zero because the menu calls RefreshLayer each time it opens this
        // layer.
        page = 0;
        totalPage = 0;
        rankA = 0;
        rankB = 0;
        rankC = 0;
        rankS = 0;
        unknow = 0;
        // Status buckets are 0 unknown, 1 rank S, 2 to 3 rank A, 4 to 5 rank B and 6 or more rank
        // C, and a negative status lands in none. Example: statuses 0, 1, 3, 5 and 7 give one of
        // each.
        for (int i = minId; i < maxId; i++)
        {
            if (gameDatas.getQuestionStatus(i) == 0){
                unknow++;
            }else if (gameDatas.getQuestionStatus(i) == 1)
            {
                rankS++;
            }else if(gameDatas.getQuestionStatus(i) >= 2 && gameDatas.getQuestionStatus(i) <= 3)
            {
                rankA++;
            }else if (gameDatas.getQuestionStatus(i) >= 4 && gameDatas.getQuestionStatus(i) <= 5)
            {
                rankB++;
            }else if (gameDatas.getQuestionStatus(i) >= 6)
            {
                rankC++;
            }
        }
        TXT_RankS.text = "" + rankS;
        TXT_RankA.text = "" + rankA;
        TXT_RankB.text = "" + rankB;
        TXT_RankC.text = "" + rankC;
        TXT_Unknow.text = "" + unknow;
        // Ceiling division of the question count by the pool size. Example: with 10 buttons, 25
        // questions give 24 / 10 + 1 = 3 pages and exactly 20 give 19 / 10 + 1 = 2. With no
        // questions, -1 / 10 truncates to 0, so one page is shown.
        totalPage = (maxId - minId - 1) / POOL_BTN_Players.Length + 1;
        RefreshPage();
    }
    void RefreshPage(){
        TXT_Page.text = "" + (page + 1) + " / " + totalPage;
        for (int i = 0; i < POOL_BTN_Players.Length; i++)
        {
            // Button i on page p gets id minId + poolSize * p + i. When the last page is not full,
            // the trailing buttons get ids at or past maxId. Example: 25 questions, 10 buttons and
            // page 2 give ids 20 to 29.
            int quesId = minId + POOL_BTN_Players.Length * page + i;
            POOL_BTN_Players[i].GetComponent<ButtonPlayerBehaviour>().ResetButton(quesId);
        }
    }
    public void ShowTexts(){
        TXT_Page.gameObject.SetActive(true);
        TXT_RankS.gameObject.SetActive(true);
        TXT_RankA.gameObject.SetActive(true);
        TXT_RankB.gameObject.SetActive(true);
        TXT_RankC.gameObject.SetActive(true);
        TXT_Unknow.gameObject.SetActive(true);
    }
    public void HideTexts(){
        TXT_Page.gameObject.SetActive(false);
        TXT_RankS.gameObject.SetActive(false);
        TXT_RankA.gameObject.SetActive(false);
        TXT_RankB.gameObject.SetActive(false);
        TXT_RankC.gameObject.SetActive(false);
        TXT_Unknow.gameObject.SetActive(false);
    }
    void TouchOnButtons(Vector3 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Back.TouchButton(); }
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Next.TouchButton(); }
            if (COL2_BTN_Previous == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Previous.TouchButton(); }
            if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Share.TouchButton(); }
        }
        if (Input.GetMouseButton(0))
        {
            if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Back.TouchButton(); }
            else
            { buttonBehaviour_Back.ReleaseButton(); }
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Next.TouchButton(); }
            else
            { buttonBehaviour_Next.ReleaseButton(); }
            if (COL2_BTN_Previous == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Previous.TouchButton(); }
            else
            { buttonBehaviour_Previous.ReleaseButton(); }
            if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Share.TouchButton(); }
            else
            { buttonBehaviour_Share.ReleaseButton(); }
        }
        if (Input.GetMouseButtonUp(0))
        {
            buttonBehaviour_Back.ReleaseButton();
            buttonBehaviour_Next.ReleaseButton();
            buttonBehaviour_Previous.ReleaseButton();
            buttonBehaviour_Share.ReleaseButton();
            if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos))
            {
                // Back puts the menu into its half-second cooldown, restores the menu buttons and
                // hides the banner ad. It then disables this layer so its Update stops.
                layerMenuBehaviour.currentLayer = 2;
                layerMenuBehaviour.ShowObject();
                gameController.HideBannerAd();
                gameObject.SetActive(false);
            }
            if (COL2_BTN_Next == Physics2D.OverlapPoint(touchPos))
            {
                // Next and previous stop at the last and first page instead of wrapping.
                if (page < totalPage - 1){
                    page++;
                    RefreshPage();
                }
            }
            if (COL2_BTN_Previous == Physics2D.OverlapPoint(touchPos))
            {
                if (page > 0)
                {
                    page--;
                    RefreshPage();
                }                    
            }
            if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos))
            { ShareFB(); }
        }
    }    
    void ShareFB(){
        gameController.FBKnowledge();
    }
}
