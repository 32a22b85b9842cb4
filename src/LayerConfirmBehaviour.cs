/*
 * Drives a confirmation dialog with Close and Ok buttons. RefreshLayer picks the message from a
 * numeric id, Update polls the pointer each frame, and the chosen button runs the action tied to
 * that id on the play, option, knowledge or menu layer before the dialog hides itself.
 * PrepareResources must run before any input is polled, because it caches the components and
 * colliders that the touch and action code use. currentLayer gates input: 0 accepts touches, and 2
 * waits half a second before switching to 0.
 */
using UnityEngine;

public class LayerConfirmBehaviour : MonoBehaviour
{
	public GameObject 	OBJ_GameControl;
	public GameObject 	OBJ_Layer_Menu;
	public GameObject 	OBJ_Layer_Play;
	public GameObject 	OBJ_Layer_Option;
	public GameObject 	OBJ_Layer_Knowledge;
	public GameObject 	BTN_Close;
	public GameObject 	BTN_Ok;
	public GUIText		TXT_Confirm;

	private GameController 		gameController;
	private GameDatas			gameDatas;
	private LayerMenuBehaviour 	layerMenuBehaviour;
	private LayerPlayBehaviour 	layerPlayBehaviour;
	private LayerOptionBehaviour layerOptionBehaviour;
	private LayerKnowledgeBehaviour layerKnowledgeBehaviour;
	private ButtonBehaviour 	buttonBehaviour_Close;
	private ButtonBehaviour 	buttonBehaviour_Ok;
	private Collider2D 			COL2_BTN_Close;
	private Collider2D 			COL2_BTN_Ok;
	
	/// <summary>
	/// Selects both the message shown by RefreshLayer and the branch taken by SayClose and SayOk.
	/// </summary>
	public int 					layerId					= 0;
	public int					continent				= 0;
	/// <summary>
	/// 0 accepts input, and 2 counts timeCharge down before returning to 0. Any other value makes
	/// Update do nothing.
	/// </summary>
	public  int 				currentLayer 			= 0;
	/// <summary>
	/// Seconds left in the state-2 delay. It is reset to 0.5 each time it runs out.
	/// </summary>
	private float 				timeCharge				= 0.5f;



	void Start () 
	{
	}
	

	void Update () 
	{
		switch(currentLayer)
		{
			// In Game
			case 0:
				// ScreenToWorldPoint returns a Vector3, and assigning it to a Vector2 drops z,
				// which OverlapPoint does not use.
				Vector2 posTouched = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				TouchOnButtons(posTouched);

				break;


			// Entering Game
			case 2:
				// At 60 frames per second the 0.5 s wait ends after about 30 frames.
				timeCharge -= Time.deltaTime;
				if(timeCharge <= 0)
				{
					currentLayer = 0;
					timeCharge = 0.5f;
				}
				break;
		}
	}

	public void PrepareResources()
	{
		gameController 				= OBJ_GameControl.GetComponent<GameController>();
		gameDatas 					= OBJ_GameControl.GetComponent<GameDatas>();
		layerMenuBehaviour 			= OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour>();
		layerPlayBehaviour 			= OBJ_Layer_Play.GetComponent<LayerPlayBehaviour>();
		layerOptionBehaviour 		= OBJ_Layer_Option.GetComponent<LayerOptionBehaviour>();
		layerKnowledgeBehaviour 	= OBJ_Layer_Knowledge.GetComponent<LayerKnowledgeBehaviour>();
		buttonBehaviour_Close 		= BTN_Close.GetComponent<ButtonBehaviour>();
		buttonBehaviour_Ok 			= BTN_Ok.GetComponent<ButtonBehaviour>();
		buttonBehaviour_Close.PrepareResources();
		buttonBehaviour_Ok.PrepareResources();
		COL2_BTN_Close 				= BTN_Close.GetComponent<Collider2D>(); 
		COL2_BTN_Ok 				= BTN_Ok.GetComponent<Collider2D>(); 

		// Places the dialog at x = 10 in world space once its resources are prepared.
		this.gameObject.transform.position 	= new Vector2(10f, 0f);
	}

	public void RefreshLayer(int id)
	{
		layerId = id;

		// Ids 9 and 11 match no branch here, so the text set by the previous call stays on screen.
		if(layerId == 0)
		{
			TXT_Confirm.text = "Use 1 diamond to show the Flag?";
		}
		if(layerId == 1)
		{
			TXT_Confirm.text = "Use 1 diamond to show the next text?";
		}
		if(layerId == 2)
		{
			TXT_Confirm.text = "Use 1 diamond to show the wrong text?";
		}
		if(layerId == 3)
		{
			TXT_Confirm.text = "Ask your friend on Facebook";
		}
		if(layerId == 4)
		{
			TXT_Confirm.text = "Use 1 diamond to skip this Question?\nYour current text will be lost";
		}
		if(layerId == 5)
		{
			TXT_Confirm.text = "Not enough Diamond. Get more?";
		}
		if(layerId == 6)
		{
			TXT_Confirm.text = "Press Ok and re-open the game.\nYour progress will be lost.\nOnly keep your Diamond.";
		}
		if(layerId == 7)
		{
			TXT_Confirm.text = "Share your Goal.";
		}
		if(layerId == 8)
		{
			TXT_Confirm.text = "Wow!! You completed this game!\nTry another challenge?";
		}
		if(layerId == 10)
		{
			TXT_Confirm.text = "You really want to quit?";
		}
	}


	//-------------------------
	// TOUCHS
	private void TouchOnButtons(Vector2 touchPos)
	{
		// On the press frame, both this block and the held block below run. Physics2D.OverlapPoint
		// returns a single collider, so each button's collider is compared with it.
		if(Input.GetMouseButtonDown(0))
		{
			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)){	buttonBehaviour_Close.TouchButton(); }
			if(COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos)){	buttonBehaviour_Ok.TouchButton(); }
		}
		
		if(Input.GetMouseButton(0))
		{
			// While the pointer is held, a button shows as pressed only while the pointer stays
			// over it, so sliding off releases its look.
			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)){	buttonBehaviour_Close.TouchButton(); }
			else{													buttonBehaviour_Close.ReleaseButton(); }

			if(COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos)){	buttonBehaviour_Ok.TouchButton(); }
			else{													buttonBehaviour_Ok.ReleaseButton(); }
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Both buttons are released before any action runs, so neither stays pressed after the
			// dialog changes or hides.
			buttonBehaviour_Close.ReleaseButton();
			buttonBehaviour_Ok.ReleaseButton();

			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)){ SayClose();				this.gameObject.SetActive(false); }
			if(COL2_BTN_Ok == Physics2D.OverlapPoint(touchPos)){	SayOk(); }
		}
	}

	private void SayClose()
	{
		// Ids 0 to 4 and 7 go back to the play layer. Id 7 also falls through to the knowledge
		// block below.
		if(layerId != 5 && layerId != 6 && layerId != 8 && layerId != 9 && layerId != 10 && layerId != 11)
		{
			layerPlayBehaviour.currentLayer = 2;
			layerPlayBehaviour.ShowObject();
		}

		if(layerId == 5)
		{
			layerPlayBehaviour.currentLayer = 2;
			layerPlayBehaviour.ShowObject();
		}

		if(layerId == 6)
		{
			layerOptionBehaviour.currentLayer = 2;
		}

		if(layerId == 7)
		{
			layerKnowledgeBehaviour.currentLayer = 2;
			layerKnowledgeBehaviour.ShowTexts();
		}

		if(layerId == 8 || layerId == 10 || layerId == 11)
		{
			layerMenuBehaviour.currentLayer = 2;
		}

		// Every close path hides the banner ad and deactivates the dialog, whatever the id.
		gameController.HideBannerAd();
		this.gameObject.SetActive(false);
	}

	private void SayOk()
	{
		gameController.HideBannerAd();

		if(layerId == 1) // HINT -> NEXT TEXT
		{
			// The diamond count is read from stored prefs. With no diamond, the dialog stays open
			// and RefreshLayer(5) turns it into the not-enough prompt, so the next Ok runs the id
			// 5 branch instead.
			if(gameDatas.getDiamonds() >= 1)
			{
				layerPlayBehaviour.HintNextText();
				layerPlayBehaviour.currentLayer = 2;
				layerPlayBehaviour.ShowObject();
				this.gameObject.SetActive(false);
			}
			else
			{
				RefreshLayer(5);
			}
		}
		else if(layerId == 2) // HINT -> FIND WRONG
		{
			if(gameDatas.getDiamonds() >= 1)
			{
				layerPlayBehaviour.FindWrong();
				layerPlayBehaviour.currentLayer = 2;
				layerPlayBehaviour.ShowObject();
				this.gameObject.SetActive(false);
			}
			else
			{
				RefreshLayer(5);
			}
		}
		else if(layerId == 3) // ASK FRIEND
		{
			gameController.FBScreenshot();
			layerPlayBehaviour.currentLayer = 2;
			layerPlayBehaviour.ShowObject();
			this.gameObject.SetActive(false);
		}
		else if(layerId == 4) // SKIP QUESTION
		{
			if(gameDatas.getDiamonds() >= 1)
			{
				// The current question is cleared to -1 and saved before HideBoxs and
				// DefineNextQuestion run. One diamond is deducted through UpdateDiamond.
				gameDatas.setCurrentQuestion(-1);
				gameDatas.saveDatas();
				gameController.UpdateDiamond(-1);
				layerPlayBehaviour.currentLayer = 2;
				layerPlayBehaviour.ShowObject();

				layerPlayBehaviour.HideBoxs();
				layerPlayBehaviour.DefineNextQuestion();

				this.gameObject.SetActive(false);
			}
			else
			{
				RefreshLayer(5);
			}
		}
		else if(layerId == 5) // NO DIAMONDS
		{
			// Shows a rewarded video, then hands control back to the play layer.
			gameController.ShowRewardedVideo();
			layerPlayBehaviour.currentLayer = 2;
			layerPlayBehaviour.ShowObject();
			this.gameObject.SetActive(false);
		}
		else if(layerId == 6) // RESET GAME
		{
			// DeleteAll wipes every key. First and, as the text promises, the diamonds are written
			// back, and this must happen before Save.
			int diamonds = gameDatas.getDiamonds();
			PlayerPrefs.DeleteAll();
			gameDatas.setFirst(1);
			gameDatas.setDiamonds(diamonds);
			PlayerPrefs.Save();

			Application.Quit();
		}
		else if(layerId == 7) // SHARE GOAL
		{
			gameController.FBKnowledge();
			layerKnowledgeBehaviour.currentLayer = 2;
			layerKnowledgeBehaviour.ShowTexts();
			this.gameObject.SetActive(false);
		}
		else if(layerId == 8) // COMPLETE LAYER
		{
			layerMenuBehaviour.currentLayer = 2;

			Application.OpenURL(gameController.moregame_url);
			this.gameObject.SetActive(false);
		}
		else if(layerId == 9) // PLAY AGAIN
		{
			// Requires at least one diamond but deducts none here. The play layer is activated and
			// refilled with the next question.
			if(gameDatas.getDiamonds() >= 1)
			{
				gameController.HideBannerAd();
				OBJ_Layer_Play.SetActive(true);
				layerPlayBehaviour.ShowBoxs();
				layerPlayBehaviour.ShowObject();
				layerPlayBehaviour.DefineNextQuestion();
				layerPlayBehaviour.currentLayer = 2;

				this.gameObject.SetActive(false);
			}
			else
			{
				RefreshLayer(5);
			}
		}
		else if(layerId == 10) // QUIT
		{
			Application.Quit();
		}
	}
}
