/*
 * Shows one text message with an OK button; the text is chosen by a numeric result code, and on OK
 * control returns to the layer that backId names. backId 1 returns to the finish layer, 2 returns
 * to the menu, and any other value just closes the message. Input uses the same currentLayer gate
 * and half-second cooldown as the other layers.
 */
using UnityEngine;

public class LayerMessageBehaviour : MonoBehaviour {
    public GameObject OBJ_GameControl;
    public GameObject OBJ_Layer_Menu;
    public GameObject OBJ_Layer_Finish;

    public GameObject BTN_Ok;

    public GUIText TXT_Message;
    
    private LayerMenuBehaviour layerMenuBehaviour;
    private LayerFinishBehaviour layerFinishBehaviour;

    private ButtonBehaviour buttonBehaviour_Ok;
    
    private Collider2D COL2_BTN_Ok;

    /// <summary>
    /// Callers set this before the message is shown. It is left as is after OK, so later messages
    /// return to the same layer until it is changed.
    /// </summary>
    public int backId;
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
            if (timeCharge <= 0)
            {                
                currentLayer = 0;
                timeCharge = 0.5f;
            }
        }
    }
    public void PrepareResources(){
        layerMenuBehaviour = OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour>();
        layerFinishBehaviour = OBJ_Layer_Finish.GetComponent<LayerFinishBehaviour>();

        buttonBehaviour_Ok = BTN_Ok.GetComponent<ButtonBehaviour>();

        buttonBehaviour_Ok.PrepareResources();

        COL2_BTN_Ok = BTN_Ok.GetComponent<Collider2D>();
        gameObject.transform.position = new Vector2(10, 0);
    }
    /// <summary>
    /// Codes 0 to 4 each set a text, and any other code leaves the previous text. Code 0 while
    /// backId is 1 sets the finish layer's isVideo, which hides its video button on refresh. Code 4
    /// switches backId to 2 so that OK returns to the menu.
    /// </summary>
    public void RefreshLayer(int result) {
        if (result == 0){
            TXT_Message.text = "Received 1 Diamond\nfor watching video";
            if (backId == 1){
                layerFinishBehaviour.isVideo = true;
            }
        }
        if (result == 1)
        {
            TXT_Message.text = "The video was skipped";
        }
        if (result == 2)
        {
            TXT_Message.text = "The video failed to be shown";
        }
        if (result == 3)
        {
            TXT_Message.text = "No video available at the moment";
        }
        if (result == 4){
            backId = 2;
            TXT_Message.text = "Welcome!\nWe give you the first\n20 Diamond for Free. Enjoy!";
        }
    }
    void TouchOnButtons(Vector3 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Ok.TouchButton(); }
        }
        if (Input.GetMouseButton(0))
        {
            if (COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos))
            { buttonBehaviour_Ok.TouchButton(); }
            else
            { buttonBehaviour_Ok.ReleaseButton(); }
        }
        if (Input.GetMouseButtonUp(0))
        {
            buttonBehaviour_Ok.ReleaseButton();
            if (COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos))
            {
                // The finish layer is refreshed before its cooldown starts, so its video button
                // already matches isVideo when input comes back.
                if (backId == 1){
                    layerFinishBehaviour.RefreshLayer();
                    layerFinishBehaviour.currentLayer = 2;
                }
                if (backId == 2){
                    layerMenuBehaviour.currentLayer = 2;
                }
                this.gameObject.SetActive(false);
            }
        }
    }    
}
