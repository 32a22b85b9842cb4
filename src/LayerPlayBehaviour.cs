/*
 * Runs the letter-puzzle play screen and a read-only knowledge view of the same boards. A question
 * string is split on ';' into three parts, and their characters become answer boxes on three rows.
 * NextPlay scatters the same characters, plus random letters, over the tiles in POOL_Buttons.
 * WriteNextText puts a tile's letter into the first empty box, and CheckAnswer scores the boxes
 * and, on success, saves the result so Update calls ShowWin after a delay. PrepareResources must
 * run first, and gameDatas keeps progress so ContinuePlay can rebuild an unfinished board.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class LayerPlayBehaviour : MonoBehaviour
{
	public GameObject OBJ_GameControl;
	public GameObject OBJ_Layer_Menu;
	public GameObject OBJ_Layer_Knowledge;
	public GameObject OBJ_Layer_GetDiamond;
	public GameObject OBJ_Layer_Confirm;
	public GameObject OBJ_Layer_Finish;
	public GameObject OBJ_POOL_Box;
	public GameObject OBJ_POOL_Button;

	/// <summary>
	/// Answer boxes in the order of the question's characters across all three parts;
	/// SetBoxsPosition parks unused boxes at (0, 5).
	/// </summary>
	public GameObject[] POOL_Boxs;
	/// <summary>
	/// Letter tiles; a box stores the index of the tile it took as buttonId, with -1 meaning no
	/// tile.
	/// </summary>
	public GameObject[] POOL_Buttons;
	public GameObject BTN_Back;
	public GameObject BTN_Diamond;
	public GameObject BTN_Hint;
	public GameObject BTN_Skip;
	public GameObject BTN_FindWrong;
	public GameObject BTN_Share;
	public GameObject BTN_Close;
	public GameObject OBJ_Pictures;
	public GameObject OBJ_PicBack;
	public GameObject OBJ_BlurBg;

	private GameController gameController;
	private GameDatas gameDatas;
	private LayerMenuBehaviour layerMenuBehaviour;
	private LayerKnowledgeBehaviour layerKnowledgeBehaviour;
	private LayerConfirmBehaviour layerConfirmBehaviour;
	private LayerFinishBehaviour layerFinishBehaviour;
	private ButtonBehaviour buttonBehaviour_Back;
	private ButtonBehaviour buttonBehaviour_Diamond;
	private ButtonBehaviour buttonBehaviour_Hint;
	private ButtonBehaviour buttonBehaviour_Skip;
	private ButtonBehaviour buttonBehaviour_FindWrong;
	private ButtonBehaviour buttonBehaviour_Share;
	private ButtonBehaviour buttonBehaviour_Close;
	private Collider2D COL2_OBJ_PicBack;
	private Collider2D COL2_BTN_Back;
	private Collider2D COL2_BTN_Diamond;
	private Collider2D COL2_BTN_Hint;
	private Collider2D COL2_BTN_Skip;
	private Collider2D COL2_BTN_FindWrong;
	private Collider2D COL2_BTN_Share;
	private Collider2D COL2_BTN_Close;
	private SpriteRenderer SPR_OBJ_Pictures;
	private Sprite SP_Picture;
	/// <summary>
	/// Half-second countdown used while currentLayer is 2, during which no touch is handled; Update
	/// then returns to 0 and refills it.
	/// </summary>
	private float timeCharge = 0.5f;
	/// <summary>
	/// Index into both gameDatas.POOL_Questions and gameController.SP_Players; -1 until a question
	/// is loaded.
	/// </summary>
	private int questionId = -1;
	public bool isKnowledge;
	/// <summary>
	/// 0 lets the toolbar react, 1 lets only the Close button react, 2 ignores touches until
	/// timeCharge runs out.
	/// </summary>
	public int currentLayer;
	public int choose;
	private float scale_pic = 0.5f;
	private float scale_show = 1f;
	public int questionLength;
	public int answerLength;
	public string[] STR_Question;
	/// <summary>
	/// Seconds between a correct answer and ShowWin; resetTimeWin restores it so every win waits
	/// the same time.
	/// </summary>
	private float timeWin = 2f;
	private float resetTimeWin = 2f;
	/// <summary>
	/// pic_pos with scale_pic is the small picture on the board; show_pos with scale_show is the
	/// enlarged view opened by ShowPicture.
	/// </summary>
	private Vector2 pic_pos = new Vector2 (0, 1.8f);
	private Vector2 show_pos = new Vector2 (0, 1f);
	private bool isWin;
	public GUIText TXT_Name;
	public GUIText TXT_Location;
	public GUIText TXT_Capital;
	public GUIText TXT_Area;
	public GUIText TXT_Population;

	public int previousQues;
	public int right;
	public int progresss;
	
	#region Unity default functions

	// Update is called once per frame
	private void Update ()
	{
		Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		TouchOnButtons (touchPos);

		if (currentLayer == 2) {
			timeCharge -= Time.deltaTime;
			if (timeCharge <= 0) {

				currentLayer = 0;
				timeCharge = 0.5f;
			}
		}
		// Win delay started by CheckAnswer; isWin is cleared here so ShowWin fires once per win.
		if (isWin) {
			timeWin -= Time.deltaTime;
			if (timeWin <= 0) {
				ShowWin ();
				timeWin = resetTimeWin;
				isWin = false;
			}
		}
		// Keyboard shortcuts step questionId by one, wrapping at both ends so it stays a valid index
		// into POOL_Questions and SP_Players, and rebuild the board. The new entry is saved with an
		// empty board, so Continue restores it.
		if (Input.GetKeyUp (KeyCode.Space)) {
			questionId = (questionId + 1) % gameDatas.POOL_Questions.Length;
			NextPlay ();
		}
		if (Input.GetKeyUp (KeyCode.Z)) {
			// Adding the length before subtracting keeps the result non-negative: with 50
			// questions, id 0 goes to 49.
			questionId = (questionId + gameDatas.POOL_Questions.Length - 1) % gameDatas.POOL_Questions.Length;
			NextPlay ();
		}
		if (Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.Z)) {
			gameDatas.setCurrentQuestion (questionId);
			for (int i=0; i<POOL_Boxs.Length; i++) {
				gameDatas.setCurrentHint (i, 0);
				// This is the format ContinuePlay parses: a value, a comma, then a tile index,
				// where -1 means no tile.
				gameDatas.setBoxsValue (i, "0,-1");
			}
			gameDatas.saveDatas ();
		}
	}

	#endregion

	/// <summary>
	/// Caches the components every other method uses, prepares each button, box and tile, and moves
	/// the layer to x = 10; it must run before ResetLayer or the first Update.
	/// </summary>
	public void PrepareResources ()
	{
		gameController = OBJ_GameControl.GetComponent<GameController> ();
		gameDatas = OBJ_GameControl.GetComponent<GameDatas> ();
		layerMenuBehaviour = OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour> ();
		layerConfirmBehaviour = OBJ_Layer_Confirm.GetComponent<LayerConfirmBehaviour> ();
		layerKnowledgeBehaviour = OBJ_Layer_Knowledge.GetComponent<LayerKnowledgeBehaviour> ();
		layerFinishBehaviour = OBJ_Layer_Finish.GetComponent<LayerFinishBehaviour> ();

		buttonBehaviour_Back = BTN_Back.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Diamond = BTN_Diamond.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_FindWrong = BTN_FindWrong.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Hint = BTN_Hint.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Skip = BTN_Skip.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Share = BTN_Share.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Close = BTN_Close.GetComponent<ButtonBehaviour> ();

		buttonBehaviour_Back.PrepareResources ();
		buttonBehaviour_Close.PrepareResources ();
		buttonBehaviour_Diamond.PrepareResources ();
		buttonBehaviour_FindWrong.PrepareResources ();
		buttonBehaviour_Hint.PrepareResources ();
		buttonBehaviour_Share.PrepareResources ();
		buttonBehaviour_Skip.PrepareResources ();

		for (int i=0; i<POOL_Boxs.Length; i++) {
			POOL_Boxs [i].GetComponent<BoxBehaviour> ().PrepareResources ();
		}
		for (int j=0; j<POOL_Buttons.Length; j++) {
			POOL_Buttons [j].GetComponent<ButtonCharBehaviour> ().PrepareResources ();
		}

		COL2_OBJ_PicBack = OBJ_PicBack.GetComponent<Collider2D> ();
		COL2_BTN_Back = BTN_Back.GetComponent<Collider2D> ();
		COL2_BTN_Diamond = BTN_Diamond.GetComponent<Collider2D> ();
		COL2_BTN_FindWrong = BTN_FindWrong.GetComponent<Collider2D> ();
		COL2_BTN_Hint = BTN_Hint.GetComponent<Collider2D> ();
		COL2_BTN_Skip = BTN_Skip.GetComponent<Collider2D> ();
		COL2_BTN_Share = BTN_Share.GetComponent<Collider2D> ();
		COL2_BTN_Close = BTN_Close.GetComponent<Collider2D> ();
		SPR_OBJ_Pictures = OBJ_Pictures.GetComponent<SpriteRenderer> ();
		BTN_Close.SetActive(false);
		OBJ_BlurBg.SetActive(false);
		gameObject.transform.position = new Vector2 (10f, 0);
	}

	/// <summary>
	/// Knowledge mode only hides the play controls, leaving ShowKnowledge to load a board; play
	/// mode either starts a new question or resumes the saved one.
	/// </summary>
	public void ResetLayer ()
	{
		if (isKnowledge) {
			BTN_FindWrong.SetActive (false);
			BTN_Hint.SetActive (false);
			BTN_Share.SetActive (false);
			BTN_Skip.SetActive (false);
			OBJ_POOL_Button.SetActive (false);
		} else {
			questionId = gameDatas.getCurrentQuestion ();
			BTN_FindWrong.SetActive (true);
			BTN_Hint.SetActive (true);
			BTN_Share.SetActive (true);
			BTN_Skip.SetActive (true);
			OBJ_POOL_Button.SetActive (true);

			// These checks are not exclusive: DefineNextQuestion calls setPlay(1) and stores a
			// real id, so if the getters return those values the second branch also runs
			// ContinuePlay on the new board.
			if (gameDatas.getPlay () == 0 || gameDatas.getCurrentQuestion () == -1) {
				DefineNextQuestion ();
			}
			if (gameDatas.getPlay () == 1 && gameDatas.getCurrentQuestion () != -1) {
				ShowBoxs ();
				ContinuePlay ();
			}
		}
	}

	public void HideObject ()
	{
		OBJ_PicBack.SetActive (false);
	}

	public void ShowObject ()
	{
		OBJ_PicBack.SetActive (true);
	}

	public void HideBoxs ()
	{
		OBJ_POOL_Box.transform.position = new Vector2 (10f, 0);
	}

	public void ShowBoxs ()
	{
		OBJ_POOL_Box.transform.position = Vector2.zero;
		OBJ_POOL_Button.transform.position = Vector2.zero;
	}

	/// <summary>
	/// isKnowledge must already be true for SetBoxsPosition to mark boxes with the question's
	/// status.
	/// </summary>
	public void ShowKnowledge (int id)
	{
		gameController.ShowBannerAd ();
		questionId = id;
		STR_Question = gameDatas.POOL_Questions [questionId].Split (';');
		SetBoxsPosition ();
		LoadPictures ();
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so randIndex lands in [0, Count);
	/// available_Question must hold at least one id.
	/// </summary>
	public void DefineNextQuestion ()
	{
		int randIndex = UnityEngine.Random.Range (0, gameDatas.available_Question.Count); //get question id in array
		questionId = gameDatas.available_Question [randIndex];
		if (gameDatas.getPlay () == 0) {
			gameDatas.setPlay (1);
		}
		gameDatas.setCurrentQuestion (questionId);
		gameDatas.setCurrentDiamondUse (0);
		for (int i=0; i<POOL_Boxs.Length; i++) {
			gameDatas.setCurrentHint (i, 0);// reset Hint = 0 replace of not use
			gameDatas.setBoxsValue (i, "0,-1");
		}
		gameDatas.saveDatas ();
		// CheckAnswer deactivates every tile on a win, so they are switched back on before letters
		// are dealt.
		for(int j=0; j<POOL_Buttons.Length; j++) {
			POOL_Buttons[j].SetActive(true);
		}
		NextPlay ();
	}

	/// <summary>
	/// Deals the question onto the tiles: list holds the tile indices not yet used, and each
	/// character goes to a random one of them, so the answer letters are shuffled among the tiles.
	/// </summary>
	public void NextPlay ()
	{
		questionLength = 0;
		answerLength = 0;
		right = 0;
		OBJ_BlurBg.SetActive (false);

		STR_Question = gameDatas.POOL_Questions [questionId].Split (';');
		LoadPictures ();
		// With parts "AB", "C" and "D" and 12 tiles, four random tiles get A, B, C, D and eight
		// get random letters; characters past the tile count are never dealt.
		string combined = STR_Question [0] + STR_Question [1] + STR_Question [2];
		List<int> list = new List<int> ();
		for (int j=0; j<POOL_Buttons.Length; j++) {
			list.Add (j);
		}
		int slotIndex = 0;
		int letterIndex = 0;
		for (int i=0; i<POOL_Buttons.Length; i++) {
			if (i < combined.Length) {
				slotIndex = UnityEngine.Random.Range (0, list.Count);
				if (combined [i] != ' ') {
					POOL_Buttons [list [slotIndex]].GetComponent<ButtonCharBehaviour> ().SetButtonValueByString ("" + combined [i]);
				} else {
					// A space gets a random letter from 0 to 25 instead of a space tile.
					letterIndex = UnityEngine.Random.Range (0, 26);
					POOL_Buttons [list [slotIndex]].GetComponent<ButtonCharBehaviour> ().SetButtonValueByInt (letterIndex);
				}
				list.RemoveAt (slotIndex);
			}
			if (i >= combined.Length) {
				letterIndex = UnityEngine.Random.Range (0, 26);
				slotIndex = UnityEngine.Random.Range (0, list.Count);
				POOL_Buttons [list [slotIndex]].GetComponent<ButtonCharBehaviour> ().SetButtonValueByInt (letterIndex);
				list.RemoveAt (slotIndex);
			}
			POOL_Buttons [i].GetComponent<ButtonCharBehaviour> ().ActionShow ();
		}
		SetBoxsPosition ();
	}

	/// <summary>
	/// Rebuilds an unfinished board from gameDatas: tile letters come from the saved button values,
	/// and each box from its saved value and tile index.
	/// </summary>
	public void ContinuePlay ()
	{
		questionLength = 0;
		answerLength = 0;
		right = 0;
		OBJ_BlurBg.SetActive (false);
		questionId = gameDatas.getCurrentQuestion ();
		STR_Question = gameDatas.POOL_Questions [questionId].Split (';');
		LoadPictures ();
		for (int i=0; i<POOL_Buttons.Length; i++) {
			string value = gameDatas.getButtonsValue (i);
			POOL_Buttons [i].GetComponent<ButtonCharBehaviour> ().SetButtonValueByString (value);
			POOL_Buttons [i].GetComponent<ButtonCharBehaviour> ().ActionShow ();
		}
		for (int i=0; i<POOL_Boxs.Length; i++) {
			POOL_Boxs [i].transform.position = new Vector2 (0, 5f);
			POOL_Boxs [i].GetComponent<BoxBehaviour> ().ResetBox ();
		}
		SetBoxsPosition ();
		for (int i=0; i<POOL_Boxs.Length; i++) {
			// Only boxes used by the question have saved entries; int.Parse throws if a saved
			// entry lacks a numeric index.
			if (i < (STR_Question [0].Length + STR_Question [1].Length + STR_Question [2].Length)) {
				string[] array = gameDatas.getBoxsValue (i).Split (',');
				// A saved entry such as "A,7" puts A in the box and hides tile 7, as it was taken;
				// an index of -1 hides no tile.
				POOL_Boxs [i].GetComponent<BoxBehaviour> ().SetAnswerValue (array [0], int.Parse (array [1]));
				if (int.Parse (array [1]) != -1) {
					POOL_Buttons [int.Parse (array [1])].GetComponent<ButtonCharBehaviour> ().HideButton ();
				}
				if (gameDatas.getCurrentHint (i) == 1) {
					POOL_Boxs [i].GetComponent<BoxBehaviour> ().SetBoxHint ();
				}		 
			}
		}
	}

	/// <summary>
	/// Parks and resets every box, then places one box per character, each part on its own row at y
	/// = 0, -0.5 and -1, centered with 0.5 spacing; index runs on across rows.
	/// </summary>
	private void SetBoxsPosition ()
	{
		questionLength = 0;
		int index = 0;
		for (int i=0; i<POOL_Boxs.Length; i++) {
			POOL_Boxs [i].transform.position = new Vector2 (0, 5f);
			POOL_Boxs [i].GetComponent<BoxBehaviour> ().ResetBox ();
		}
		for (int i=0; i<STR_Question[0].Length; i++) {
			// Even length n: x = (i - n/2) * 0.5 + 0.25, so n = 4 gives -0.75, -0.25, 0.25, 0.75.
			if (STR_Question [0].Length % 2 == 0) {
				float pos_X = (i - STR_Question [0].Length / 2) * 0.5f + 0.25f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X, 0);
			}
			if (STR_Question [0].Length % 2 != 0) {
				// After the division by 2 below, odd length n reduces to x = (i - n/2) * 0.5 with
				// integer n/2, so n = 3 gives -0.5, 0, 0.5.
				float pos_X = ((i - STR_Question [0].Length / 2) * 2 - 1) * 0.5f + 0.5f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X / 2, 0);
			}
			POOL_Boxs [index].GetComponent<BoxBehaviour> ().SetQuestionValue (STR_Question [0] [i].ToString ());
			index++;
		}
		for (int i=0; i<STR_Question[1].Length; i++) {
			if (STR_Question [1].Length % 2 == 0) {
				float pos_X = (i - STR_Question [1].Length / 2) * 0.5f + 0.25f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X, -0.5f);
			}
			if (STR_Question [1].Length % 2 != 0) {
				float pos_X = ((i - STR_Question [1].Length / 2) * 2 - 1) * 0.5f + 0.5f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X / 2, -0.5f);
			}
			POOL_Boxs [index].GetComponent<BoxBehaviour> ().SetQuestionValue (STR_Question [1] [i].ToString ());
			index++;
		}
		for (int i=0; i<STR_Question[2].Length; i++) {
			if (STR_Question [2].Length % 2 == 0) {
				float pos_X = (i - STR_Question [2].Length / 2) * 0.5f + 0.25f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X, -1);
			}
			if (STR_Question [2].Length % 2 != 0) {
				float pos_X = ((i - STR_Question [2].Length / 2) * 2 - 1) * 0.5f + 0.5f;
				POOL_Boxs [index].transform.position = new Vector2 (pos_X / 2, -1);
			}
			POOL_Boxs [index].GetComponent<BoxBehaviour> ().SetQuestionValue (STR_Question [2] [i].ToString ());
			index++;
		}
		for (int i=0; i<questionLength; i++) {
			POOL_Boxs [i].GetComponent<BoxBehaviour> ().ActionShow ();
		}
		// In knowledge mode every box, parked or not, gets the stored status of this question.
		if (isKnowledge) {
			for (int i=0; i<POOL_Boxs.Length; i++) {
				POOL_Boxs [i].GetComponent<BoxBehaviour> ().ShowKnowledge (gameDatas.getQuestionStatus (questionId));
			}
		}
	}

	private void LoadPictures ()
	{
		// SP_Players is indexed by question id, so it must line up with POOL_Questions.
		SP_Picture = gameController.SP_Players [questionId];
		SPR_OBJ_Pictures.sprite = SP_Picture;
	}

	/// <summary>
	/// Enlarges the picture over a blurred background and sets layer 1 so only Close reacts; in
	/// play mode the tile group is hidden meanwhile.
	/// </summary>
	public void ShowPicture ()
	{
		gameController.BlurText ();
		OBJ_BlurBg.SetActive (true);
		OBJ_BlurBg.transform.position = Vector2.zero;
		BTN_Close.SetActive (true);
		OBJ_Pictures.transform.position = show_pos;
		OBJ_Pictures.transform.localScale = new Vector2 (scale_show, scale_show);
		currentLayer = 1;
		if (isKnowledge == false) {
			OBJ_POOL_Button.SetActive (false);
		} else {

		}
	}

	/// <summary>
	/// Returns the picture to its small board position; knowledge mode keeps the tile group
	/// inactive, as ResetLayer left it.
	/// </summary>
	public void HidePicture ()
	{
		gameController.NormalText ();
		OBJ_BlurBg.SetActive (false);
		BTN_Close.SetActive (false);
		OBJ_Pictures.transform.position = pic_pos;
		OBJ_Pictures.transform.localScale = new Vector2 (scale_pic, scale_pic);
		currentLayer = 2;
		if (isKnowledge == false) {
			OBJ_POOL_Button.SetActive (true);
		} else {
			OBJ_POOL_Button.SetActive (false);
		}
	}

	/// <summary>
	/// Puts tile btn_id's letter into the first ready box without a tile and hides that tile; with
	/// no such box, or during a win, nothing is placed.
	/// </summary>
	public void WriteNextText (string str_value, int btn_id)
	{
		if (!isWin) {
			for (int i=0; i<POOL_Boxs.Length; i++) {
				BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
				if (script.isReady && script.buttonId == -1) {
					script.SetAnswerValue (str_value, btn_id);
					POOL_Buttons [btn_id].GetComponent<ButtonCharBehaviour> ().HideButton ();
					break;
				}
			}
		}
		// Runs CheckAnswer once the two public counts match; in this class they are only set to
		// zero.
		if (answerLength == questionLength) {

			CheckAnswer ();
		}
	}

	/// <summary>
	/// Only brings tile btn_id back; clearing the box it filled is not done here.
	/// </summary>
	public void EraserText (int btn_id)
	{
		if (!isWin) {
			POOL_Buttons [btn_id].GetComponent<ButtonCharBehaviour> ().ShowButton ();
		}
	}

	/// <summary>
	/// Fills the first empty ready box with its correct letter, taken from the first free tile
	/// carrying it, for one diamond.
	/// </summary>
	public void HintNextText ()
	{
		int boxId = -1;
		string str_value = string.Empty;
		for (int i=0; i<POOL_Boxs.Length; i++) { 
			BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
			if (script.isReady && script.buttonId == -1) {
				script.SetBoxHint ();// make confirm btnHint not be clicked again
				boxId = i;
				str_value = script.question_value;
				break;
			}
		}
		// If no free tile carries the letter, the box stays empty but already hinted, and no
		// diamond is charged.
		for (int j=0; j<POOL_Buttons.Length; j++) {
			ButtonCharBehaviour btnScr = POOL_Buttons [j].GetComponent<ButtonCharBehaviour> ();
			if (btnScr.isReady && btnScr.str_value == str_value) {
				POOL_Boxs [boxId].GetComponent<BoxBehaviour> ().SetAnswerValue (str_value, j);
				btnScr.HideButton ();
				gameController.UpdateDiamond (-1);
				gameDatas.setCurrentDiamondUse (gameDatas.getCurrentDiamondUse () + 1);
				gameDatas.saveDatas ();
				break;
			} 
		}

		if (answerLength == questionLength) {
			CheckAnswer ();
		}
	}

	/// <summary>
	/// Marks only the first box whose tile letter differs from its question letter, for one diamond
	/// per call; with no wrong box nothing is charged.
	/// </summary>
	public void FindWrong ()
	{
		for (int i=0; i<POOL_Boxs.Length; i++) {
			BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
			if (script.buttonId != -1 && script.answer_value != script.question_value) {
				script.SetBoxWrong ();
				gameController.UpdateDiamond (-1);
				gameDatas.setCurrentDiamondUse (gameDatas.getCurrentDiamondUse () + 1);
				gameDatas.saveDatas ();
				break;
			}
		}
	}

	/// <summary>
	/// Fills every box with its correct letter and marks each as hinted, then scores the board.
	/// </summary>
	public void ShowAll ()
	{
		// Five diamonds are charged up front, before any box is filled, and count as diamonds used.
		gameController.UpdateDiamond (-5);
		gameDatas.setCurrentDiamondUse (gameDatas.getCurrentDiamondUse () + 5);

		int boxId = -1;
		string str_value = string.Empty;
		for (int i=0; i<POOL_Boxs.Length; i++) { 
			BoxBehaviour bxScr = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
				bxScr.SetBoxHint ();// make confirm btnHint not be clicked again
				boxId = i;
				str_value = bxScr.question_value;// Cái này mang giá trị của box chỉ gồm 1 kí tự thôi
			for (int j=0; j<POOL_Buttons.Length; j++) {
				ButtonCharBehaviour btnScr = POOL_Buttons [j].GetComponent<ButtonCharBehaviour> ();
				if (btnScr.isReady && btnScr.str_value == str_value) {
					POOL_Boxs [boxId].GetComponent<BoxBehaviour> ().SetAnswerValue (str_value, j);
					btnScr.HideButton ();
					break;
				} 
			}
			// No free tile holds the letter when it sits in a wrong box; the box gets it anyway.
			if (bxScr.answer_value != str_value) {
				bxScr.SetAnswerValue (str_value, -1);
			}
		}

		CheckAnswer ();
	}

	/// <summary>
	/// Counts ready boxes whose answer matches the question; when the count equals questionLength
	/// the question is recorded as solved, otherwise every ready box plays its fail action.
	/// </summary>
	public void CheckAnswer ()
	{
		right = 0;
		for (int i=0; i<POOL_Boxs.Length; i++) {
			BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
			if (script.isReady && script.answer_value == script.question_value) {
				right++;
			}
		}
		if (right == questionLength) {
			// isWin starts the delay in Update that leads to ShowWin, and layer 1 keeps the
			// toolbar from reacting meanwhile.
			isWin = true;
			currentLayer = 1;
			for (int i=0; i<POOL_Boxs.Length; i++) {
				BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();
				if (script.isReady) {
					script.ActionWin ();
				}
			}
			for (int i=0; i<POOL_Buttons.Length; i++) {
				POOL_Buttons [i].SetActive (false);
			}
			gameController.SoundWin ();
			previousQues = questionId;

			// Status is diamonds used plus one, so a solve with no help stores 1 and one with two
			// hints stores 3.
			gameDatas.setQuestionStatus (questionId, gameDatas.getCurrentDiamondUse () + 1);
			// Removing the id from the pool and clearing the current question makes the next
			// ResetLayer pick a new one.
			gameDatas.RemoveQuestion (questionId);
			gameDatas.setCurrentQuestion (-1);
			gameDatas.saveDatas ();
			gameController.ShowInterstitialAd ();
		} else {
			gameController.SoundFail ();
			for (int i=0; i<POOL_Boxs.Length; i++) {
				BoxBehaviour script = POOL_Boxs [i].GetComponent<BoxBehaviour> ();                
				if (script.isReady) {
					script.ActionFail ();
				}
			}	
		}
	}

	/// <summary>
	/// Opens the finish layer at the origin and grants one diamond; layer 1 keeps toolbar taps from
	/// reaching this screen behind it.
	/// </summary>
	public void ShowWin ()
	{
		currentLayer = 1;
		HideObject ();
		OBJ_Layer_Finish.SetActive (true);
		layerFinishBehaviour.isVideo = false;
		layerFinishBehaviour.currentLayer = 2;
		layerFinishBehaviour.RefreshLayer ();
		OBJ_Layer_Finish.transform.position = Vector2.zero;
		gameController.UpdateDiamond (1);
	}

	public void Share ()
	{
		gameController.FBScreenshot();
	}

	/// <summary>
	/// Opens the confirm layer with code 4; the Hint and FindWrong buttons open the same layer with
	/// codes 1 and 2.
	/// </summary>
	public void Skip ()
	{
		HideObject ();
		currentLayer = 1;
		OBJ_Layer_Confirm.SetActive (true);
		OBJ_Layer_Confirm.transform.position = Vector2.zero;
		layerConfirmBehaviour.currentLayer = 2;
		layerConfirmBehaviour.RefreshLayer (4);
	}

	/// <summary>
	/// Deactivating this GameObject last stops its Update, so no touch reaches the play screen
	/// while the menu is up.
	/// </summary>
	public void BackToMenu ()
	{
		gameController.HideBannerAd ();
		OBJ_Layer_Menu.SetActive (true);
		gameController.ShowInterstitialAd ();
		gameObject.SetActive (false);
	}

	public void BackToKnowledge ()
	{
		gameController.HideBannerAd ();
		OBJ_Layer_Knowledge.SetActive (true);
		gameController.ShowInterstitialAd ();
		gameObject.SetActive (false);
	}

	public void GetDiamonds ()
	{
		gameController.ShowRewardedVideo ();
	}

	/// <summary>
	/// A press highlights the button under the pointer, a held press keeps only that button
	/// highlighted so dragging off releases it, and actions fire only on release over a button.
	/// </summary>
	private void TouchOnButtons (Vector2 touchPos)
	{
		if (currentLayer == 0 && !isWin) {
			if (Input.GetMouseButtonDown (0)) {
				if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Back.TouchButton ();
				}
				if (COL2_BTN_Diamond == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Diamond.TouchButton ();
				}
				if (COL2_BTN_FindWrong == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_FindWrong.TouchButton ();
				}
				if (COL2_BTN_Hint == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Hint.TouchButton ();
				}
				if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Share.TouchButton ();
				}
				if (COL2_BTN_Skip == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Skip.TouchButton ();
				}
			}
			if (Input.GetMouseButton (0)) {
				if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Back.TouchButton ();
				} else {
					buttonBehaviour_Back.ReleaseButton ();
				}
				if (COL2_BTN_Diamond == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Diamond.TouchButton ();
				} else {
					buttonBehaviour_Diamond.ReleaseButton ();
				}
				if (COL2_BTN_FindWrong == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_FindWrong.TouchButton ();
				} else {
					buttonBehaviour_FindWrong.ReleaseButton ();
				}
				if (COL2_BTN_Hint == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Hint.TouchButton ();
				} else {
					buttonBehaviour_Hint.ReleaseButton ();
				}
				if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Share.TouchButton ();
				} else {
					buttonBehaviour_Share.ReleaseButton ();
				}
				if (COL2_BTN_Skip == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Skip.TouchButton ();
				} else {
					buttonBehaviour_Skip.ReleaseButton ();
				}
			}
			if (Input.GetMouseButtonUp (0)) {
				buttonBehaviour_Back.ReleaseButton ();
				buttonBehaviour_Diamond.ReleaseButton ();
				buttonBehaviour_FindWrong.ReleaseButton ();
				buttonBehaviour_Hint.ReleaseButton ();
				buttonBehaviour_Share.ReleaseButton ();
				buttonBehaviour_Skip.ReleaseButton ();
				if (COL2_BTN_Back == Physics2D.OverlapPoint(touchPos)) {
					if (isKnowledge) {
						BackToKnowledge ();
					} else {
						BackToMenu ();
					}
				}
				if (COL2_BTN_Diamond == Physics2D.OverlapPoint(touchPos)) {
					GetDiamonds ();
				}
				if (COL2_BTN_FindWrong == Physics2D.OverlapPoint(touchPos)) {
					gameController.ShowBannerAd ();
					HideObject ();
					currentLayer = 1;
					OBJ_Layer_Confirm.SetActive (true);
					OBJ_Layer_Confirm.transform.position = Vector2.zero;
					layerConfirmBehaviour.currentLayer = 2;
					layerConfirmBehaviour.RefreshLayer (2);
				}
				if (COL2_BTN_Hint == Physics2D.OverlapPoint(touchPos)) {
					gameController.ShowBannerAd ();
					HideObject ();
					currentLayer = 1;
					OBJ_Layer_Confirm.SetActive (true);
					OBJ_Layer_Confirm.transform.position = Vector2.zero;
					layerConfirmBehaviour.currentLayer = 2;
					layerConfirmBehaviour.RefreshLayer (1);
				}
				if (COL2_BTN_Share == Physics2D.OverlapPoint(touchPos)) {
					Share ();
				}
				if (COL2_BTN_Skip == Physics2D.OverlapPoint(touchPos)) {
					gameController.ShowBannerAd ();
					Skip ();
				}
				// Releasing over the picture background enlarges the picture, which moves input to
				// layer 1.
				if (COL2_OBJ_PicBack == Physics2D.OverlapPoint(touchPos)) {
					ShowPicture ();
				}
			}
		}
		// In layer 1 only the Close button is tracked, with the same press, hold and release
		// pattern.
		if (currentLayer == 1) {
			if (Input.GetMouseButtonDown (0)) {
				if (COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Close.TouchButton ();
				}
			}
			if (Input.GetMouseButton (0)) {
				if (COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)) {
					buttonBehaviour_Close.TouchButton ();
				} else {
					buttonBehaviour_Close.ReleaseButton ();
				}
			}
			if (Input.GetMouseButtonUp (0)) {
				buttonBehaviour_Close.ReleaseButton ();
				if (COL2_BTN_Close == Physics2D.OverlapPoint(touchPos)) {
					HidePicture ();
				}
			}
		}
	}
}
