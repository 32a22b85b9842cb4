// Stand-in for the game's Unity scene (not a Unity scene): it builds in code the objects that the
// scene holds, sets the public fields that the scripts read, and gives every picture a blank
// placeholder sprite named for what it shows. All sits where a 600 x 1000 screen shows it, and
// colliders that can be live at the same time do not overlap.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Builds the camera first, then the control object with its data and controller, then the
	/// seven layers, and then each layer's behaviour and objects; the only work done here is
	/// creating objects and setting fields.
	/// </summary>
	public static void Build ()
	{
		// Camera.main returns the first Camera made while none is set, so this camera has to exist
		// before any other Camera component.
		GameObject camera = Make ("Main Camera", null, 0, 0);
		camera.transform.position = new Vector3 (0, 0, -10);
		// At 3.5 the view is 7 units tall and, at the screen's 600/1000 aspect, 4.2 wide, so x
		// within ±2.1 and y within ±3.5 is on screen; for example, Play_BTN_Back at (-1.6, 3.1)
		// maps to about pixel (71, 943).
		camera.AddComponent<Camera> ().orthographicSize = 3.5f;
		camera.AddComponent<CameraBehaviour> ();

		// GameController.Start looks up GameDatas and AudioSource on its own object, so all three
		// components must share this one.
		GameObject control = Make ("GameControl", null, 0, 0);
		GameDatas gameDatas = control.AddComponent<GameDatas> ();
		// Twenty-one slots match the 21 player pictures in SP_Players, which are indexed the same
		// way.
		gameDatas.POOL_Questions = new string[21];
		gameDatas.available_Question = new List<int> ();
		control.AddComponent<AudioSource> ();
		GameController gameController = control.AddComponent<GameController> ();

		// Made with Make, not Layer, so the menu is the only layer active at the start.
		GameObject menu = Make ("Layer_Menu", null, 0, 0);
		GameObject play = Layer ("Layer_Play");
		GameObject knowledge = Layer ("Layer_Knowledge");
		GameObject option = Layer ("Layer_Option");
		GameObject confirm = Layer ("Layer_Confirm");
		GameObject finish = Layer ("Layer_Finish");
		GameObject message = Layer ("Layer_Message");

		// Start calls GetComponent on each of these objects, so every layer's behaviour has to be
		// added later in this same method.
		gameController.OBJ_Layer_Menu = menu;
		gameController.OBJ_Layer_Play = play;
		gameController.OBJ_Layer_Knowledge = knowledge;
		gameController.OBJ_Layer_Option = option;
		gameController.OBJ_Layer_Confirm = confirm;
		gameController.OBJ_Layer_Finish = finish;
		gameController.OBJ_Layer_Message = message;
		// Parented to the control object rather than a layer, so the count stays on screen
		// whichever layer is open; it sits at y 3.1 between the ±1.6 top buttons.
		gameController.TXT_Diamond = Text ("Game_TXT_Diamond", control, 0, 3.1f);
		gameController.CLR_BTN_Normal = Color.white;
		// Because this grey is not white, Runner.Screen prints a touched button as "colour
		// 0.7,0.7,0.7,1".
		gameController.CLR_BTN_Touch = new Color (0.7f, 0.7f, 0.7f, 1f);
		gameController.CLR_Box_Normal = Color.white;
		gameController.CLR_Box_Touch = new Color (0.7f, 0.7f, 0.7f, 1f);
		gameController.SP_Players = new Sprite[21];
		for (int i = 0; i < 21; i++) {
			// The "00" format gives the names picture_00 through picture_20.
			gameController.SP_Players [i] = Blank ("picture_" + i.ToString ("00"), 200, 240);
		}
		gameController.SP_Texts = new Sprite[27];
		// 'a' + i yields letter_a..letter_z in slots 0..25; for example, i = 2 gives letter_c.
		for (int i = 0; i < 26; i++) {
			gameController.SP_Texts [i] = Blank ("letter_" + (char)('a' + i), 40, 40);
		}
		gameController.SP_Texts [26] = Blank ("letter_unknown", 40, 40);
		// Index 0 is the unknown badge, followed by S, A, B and C.
		gameController.SP_Ranks = new Sprite[] { Blank ("rank_unknown", 30, 30), Blank ("rank_s", 30, 30), Blank ("rank_a", 30, 30), Blank ("rank_b", 30, 30), Blank ("rank_c", 30, 30) };
		// The shown Create keeps only the name, which PlayOneShot prints, for example "sound:
		// button".
		gameController.SND_Button = AudioClip.Create ("button", 4410, 1, 44100, false);
		gameController.SND_Win = AudioClip.Create ("win", 44100, 1, 44100, false);
		gameController.SND_Fail = AudioClip.Create ("fail", 22050, 1, 44100, false);
		// Every share call passes this link as its content URL.
		gameController.moregame_url = "https://play.google.com/store/apps/developer?id=Yellow+Lantern+Mobile+Games";

		// MENU
		LayerMenuBehaviour layerMenu = menu.AddComponent<LayerMenuBehaviour> ();
		layerMenu.OBJ_GameControl = control;
		layerMenu.OBJ_Layer_Play = play;
		layerMenu.OBJ_Layer_Knowledge = knowledge;
		layerMenu.OBJ_Layer_Option = option;
		layerMenu.OBJ_Layer_Confirm = confirm;
		// Menu buttons are 0.8 apart and 0.6 tall, leaving 0.2 gaps; Play spans y 0.3..0.9 and
		// Knowledge spans -0.5..0.1.
		layerMenu.BTN_Play = Button ("Menu_BTN_Play", menu, 0, 0.6f, 1.6f, 0.6f, control);
		layerMenu.BTN_Knowledge = Button ("Menu_BTN_Knowledge", menu, 0, -0.2f, 1.6f, 0.6f, control);
		layerMenu.BTN_Option = Button ("Menu_BTN_Option", menu, 0, -1f, 1.6f, 0.6f, control);
		layerMenu.BTN_GetDiamond = Button ("Menu_BTN_GetDiamond", menu, 0, -1.8f, 1.6f, 0.6f, control);

		// PLAY: the picture at the top, three rows of answer boxes, two rows of letter tiles
		LayerPlayBehaviour layerPlay = play.AddComponent<LayerPlayBehaviour> ();
		layerPlay.OBJ_GameControl = control;
		layerPlay.OBJ_Layer_Menu = menu;
		layerPlay.OBJ_Layer_Knowledge = knowledge;
		layerPlay.OBJ_Layer_Confirm = confirm;
		layerPlay.OBJ_Layer_Finish = finish;
		layerPlay.BTN_Back = Button ("Play_BTN_Back", play, -1.6f, 3.1f, 0.8f, 0.45f, control);
		layerPlay.BTN_Diamond = Button ("Play_BTN_Diamond", play, 1.6f, 3.1f, 0.8f, 0.45f, control);
		layerPlay.BTN_Close = Button ("Play_BTN_Close", play, 1.5f, 2.5f, 0.5f, 0.4f, control);
		layerPlay.BTN_Hint = Button ("Play_BTN_Hint", play, -1.5f, -3.05f, 0.9f, 0.45f, control);
		layerPlay.BTN_FindWrong = Button ("Play_BTN_FindWrong", play, -0.5f, -3.05f, 0.9f, 0.45f, control);
		layerPlay.BTN_Skip = Button ("Play_BTN_Skip", play, 0.5f, -3.05f, 0.9f, 0.45f, control);
		layerPlay.BTN_Share = Button ("Play_BTN_Share", play, 1.5f, -3.05f, 0.9f, 0.45f, control);
		// The frame's collider covers x ±0.5 and y 1.2..2.4, which keeps it clear of
		// Play_BTN_Close's x 1.25..1.75.
		layerPlay.OBJ_PicBack = Picture ("Play_OBJ_PicBack", play, 0, 1.8f, Blank ("picture_frame", 100, 120));
		layerPlay.OBJ_PicBack.AddComponent<BoxCollider2D> ().size = new Vector2 (1f, 1.2f);
		// A 200 x 240 picture is 2 x 2.4 units, and the 0.5 scale halves it to the frame's 1 x
		// 1.2.
		layerPlay.OBJ_Pictures = Picture ("Play_OBJ_Pictures", layerPlay.OBJ_PicBack, 0, 1.8f, null);
		layerPlay.OBJ_Pictures.transform.localScale = new Vector2 (0.5f, 0.5f);
		// 420 x 700 pixels gives 4.2 x 7 units, the whole visible area; it has no collider, so it
		// never catches a tap.
		layerPlay.OBJ_BlurBg = Picture ("Play_OBJ_BlurBg", play, 0, 0, Blank ("blur_background", 420, 700));
		layerPlay.OBJ_POOL_Box = Make ("Play_POOL_Box", play, 0, 0);
		layerPlay.OBJ_POOL_Button = Make ("Play_POOL_Button", play, 0, 0);
		layerPlay.POOL_Boxs = new GameObject[14];
		layerPlay.POOL_Buttons = new GameObject[14];
		Sprite box = Blank ("box", 45, 45);
		Sprite tile = Blank ("tile", 50, 50);
		for (int i = 0; i < 14; i++) {
			// At y 5 the boxes lie above the visible ±3.5, so Tap and Screen skip them until
			// something moves them.
			GameObject boxObject = Letter ("Play_Box" + i, layerPlay.OBJ_POOL_Box, 0, 5f, 0.45f);
			BoxBehaviour boxBehaviour = boxObject.AddComponent<BoxBehaviour> ();
			boxBehaviour.OBJ_GameControl = control;
			boxBehaviour.OBJ_Layer_Play = play;
			boxBehaviour.OBJ_Text = Picture ("Play_Box" + i + "_Text", boxObject, 0, 5f, null);
			boxBehaviour.SP_Box = box;
			boxBehaviour.boxId = i;
			layerPlay.POOL_Boxs [i] = boxObject;

			// Columns run from -1.65 in steps of 0.55 and rows sit at y -1.75 and -2.35; for
			// example, i = 13 gives (1.65, -2.35). The 0.5 tiles leave 0.05 gaps, and the lower
			// row ends at -2.6, above the bottom buttons' -2.825.
			GameObject tileObject = Letter ("Play_Tile" + i, layerPlay.OBJ_POOL_Button, -1.65f + 0.55f * (i % 7), -1.75f - 0.6f * (i / 7), 0.5f);
			ButtonCharBehaviour tileBehaviour = tileObject.AddComponent<ButtonCharBehaviour> ();
			tileBehaviour.OBJ_GameControl = control;
			tileBehaviour.OBJ_Layer_Play = play;
			// Make takes world coordinates, so the letter copies its tile's world position.
			tileBehaviour.OBJ_Text = Picture ("Play_Tile" + i + "_Text", tileObject, tileObject.transform.position.x, tileObject.transform.position.y, null);
			tileBehaviour.SP_Btn = tile;
			tileBehaviour.buttonId = i;
			layerPlay.POOL_Buttons [i] = tileObject;
		}

		// KNOWLEDGE: nine entries a page, page buttons and the counts by rank
		LayerKnowledgeBehaviour layerKnowledge = knowledge.AddComponent<LayerKnowledgeBehaviour> ();
		layerKnowledge.OBJ_GameControl = control;
		layerKnowledge.OBJ_Layer_Menu = menu;
		layerKnowledge.OBJ_Layer_Play = play;
		layerKnowledge.BTN_Back = Button ("Knowledge_BTN_Back", knowledge, -1.6f, 3.1f, 0.8f, 0.45f, control);
		layerKnowledge.BTN_Share = Button ("Knowledge_BTN_Share", knowledge, 1.6f, 3.1f, 0.8f, 0.45f, control);
		layerKnowledge.BTN_Previous = Button ("Knowledge_BTN_Previous", knowledge, -1.2f, -1.4f, 0.9f, 0.4f, control);
		layerKnowledge.BTN_Next = Button ("Knowledge_BTN_Next", knowledge, 1.2f, -1.4f, 0.9f, 0.4f, control);
		layerKnowledge.TXT_Page = Text ("Knowledge_TXT_Page", knowledge, 0, -1.4f);
		layerKnowledge.TXT_RankS = Text ("Knowledge_TXT_RankS", knowledge, -1.6f, -2.2f);
		layerKnowledge.TXT_RankA = Text ("Knowledge_TXT_RankA", knowledge, -0.8f, -2.2f);
		layerKnowledge.TXT_RankB = Text ("Knowledge_TXT_RankB", knowledge, 0, -2.2f);
		layerKnowledge.TXT_RankC = Text ("Knowledge_TXT_RankC", knowledge, 0.8f, -2.2f);
		layerKnowledge.TXT_Unknow = Text ("Knowledge_TXT_Unknow", knowledge, 1.6f, -2.2f);
		layerKnowledge.POOL_BTN_Players = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			// This makes a 3 x 3 grid at x -1, 0, 1 and y 2, 0.8, -0.4; for example, i = 4 gives
			// (0, 0.8). The lowest row reaches down to -0.9, above the page buttons' -1.2.
			float x = -1f + (i % 3), y = 2f - 1.2f * (i / 3);
			GameObject entry = Make ("Knowledge_Entry" + i, knowledge, x, y);
			entry.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 1f);
			ButtonPlayerBehaviour entryBehaviour = entry.AddComponent<ButtonPlayerBehaviour> ();
			entryBehaviour.OBJ_GameControl = control;
			entryBehaviour.OBJ_Layer_Knowledge = knowledge;
			entryBehaviour.OBJ_Layer_Play = play;
			entryBehaviour.OBJ_Player = Picture ("Knowledge_Entry" + i + "_Picture", entry, x, y, null);
			// The badge sits at the lower right of the entry's picture.
			entryBehaviour.OBJ_Rank = Picture ("Knowledge_Entry" + i + "_Rank", entry, x + 0.3f, y - 0.4f, null);
			layerKnowledge.POOL_BTN_Players [i] = entry;
		}

		// OPTION
		LayerOptionBehaviour layerOption = option.AddComponent<LayerOptionBehaviour> ();
		layerOption.OBJ_GameControl = control;
		layerOption.OBJ_Layer_Menu = menu;
		layerOption.OBJ_Layer_Confirm = confirm;
		layerOption.BTN_Close = Button ("Option_BTN_Close", option, 1.6f, 3.1f, 0.8f, 0.45f, control);
		layerOption.BTN_Sound = Button ("Option_BTN_Sound", option, -0.8f, 0.8f, 1.2f, 0.5f, control);
		layerOption.BTN_Facebook = Button ("Option_BTN_Facebook", option, 0.8f, 0.8f, 1.2f, 0.5f, control);
		layerOption.BTN_Rate = Button ("Option_BTN_Rate", option, -0.8f, -0.1f, 1.2f, 0.5f, control);
		layerOption.BTN_More = Button ("Option_BTN_More", option, 0.8f, -0.1f, 1.2f, 0.5f, control);
		layerOption.BTN_ResetGame = Button ("Option_BTN_ResetGame", option, 0, -1f, 1.2f, 0.5f, control);
		layerOption.SP_BTN_Sound = new Sprite[] { Blank ("sound_on", 120, 50), Blank ("sound_off", 120, 50) };
		layerOption.SP_BTN_Facebook = new Sprite[] { Blank ("facebook_login", 120, 50), Blank ("facebook_logout", 120, 50) };
		layerOption.SP_OBJ_User_FB = Blank ("avatar_blank", 50, 50);
		// The avatar starts with the blank sprite that SP_OBJ_User_FB also holds.
		layerOption.OBJ_User_FB = Picture ("Option_OBJ_User_FB", option, 0, 2.2f, layerOption.SP_OBJ_User_FB);

		// CONFIRM: its buttons sit where the play layer's picture is hidden while it is open
		LayerConfirmBehaviour layerConfirm = confirm.AddComponent<LayerConfirmBehaviour> ();
		layerConfirm.OBJ_GameControl = control;
		layerConfirm.OBJ_Layer_Menu = menu;
		layerConfirm.OBJ_Layer_Play = play;
		layerConfirm.OBJ_Layer_Option = option;
		layerConfirm.OBJ_Layer_Knowledge = knowledge;
		layerConfirm.TXT_Confirm = Text ("Confirm_TXT_Confirm", confirm, 0, 2.3f);
		// Ok spans x -1.05..-0.15 and y 1.3..1.7, which falls inside the play picture's collider
		// area.
		layerConfirm.BTN_Ok = Button ("Confirm_BTN_Ok", confirm, -0.6f, 1.5f, 0.9f, 0.4f, control);
		layerConfirm.BTN_Close = Button ("Confirm_BTN_Close", confirm, 0.6f, 1.5f, 0.9f, 0.4f, control);

		// FINISH: over the play layer, whose tiles and picture are hidden after a win
		LayerFinishBehaviour layerFinish = finish.AddComponent<LayerFinishBehaviour> ();
		layerFinish.OBJ_GameControl = control;
		layerFinish.OBJ_Layer_Play = play;
		layerFinish.OBJ_Layer_Message = message;
		layerFinish.OBJ_Title = Picture ("Finish_OBJ_Title", finish, 0, -2f, null);
		layerFinish.SP_OBJ_Title = new Sprite[] { Blank ("title_perfect", 300, 80), Blank ("title_great", 300, 80), Blank ("title_good", 300, 80) };
		layerFinish.BTN_Video = Button ("Finish_BTN_Video", finish, -0.6f, 1.9f, 0.9f, 0.4f, control);
		layerFinish.BTN_Share_FB = Button ("Finish_BTN_Share_FB", finish, 0.6f, 1.9f, 0.9f, 0.4f, control);
		layerFinish.BTN_Next = Button ("Finish_BTN_Next", finish, 0, 1.3f, 1f, 0.4f, control);

		// MESSAGE: its Ok sits between the picture and the top buttons of every layer under it
		LayerMessageBehaviour layerMessage = message.AddComponent<LayerMessageBehaviour> ();
		layerMessage.OBJ_GameControl = control;
		layerMessage.OBJ_Layer_Menu = menu;
		layerMessage.OBJ_Layer_Finish = finish;
		layerMessage.TXT_Message = Text ("Message_TXT_Message", message, 0, 2.2f);
		// Ok spans y 2.5..2.8, between the picture's top at 2.4 and the top buttons' bottom at
		// 2.875; its x of ±0.4 also misses Play_BTN_Close.
		layerMessage.BTN_Ok = Button ("Message_BTN_Ok", message, 0, 2.65f, 0.8f, 0.3f, control);
	}

	private static GameObject Make (string name, GameObject parent, float x, float y)
	{
		// The position is assigned after the parent, so callers always pass world coordinates. Z
		// is 0, because Vector2 widens to a Vector3 with z 0.
		GameObject obj = new GameObject (name);
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		obj.transform.position = new Vector2 (x, y);
		return obj;
	}

	// Every layer but the menu starts inactive: its opener activates it.
	private static GameObject Layer (string name)
	{
		GameObject layer = Make (name, null, 0, 0);
		layer.SetActive (false);
		return layer;
	}

	private static Sprite Blank (string name, int width, int height)
	{
		// Sprite.Create takes its name from the texture. At 100 pixels a unit, a 45 x 45 box is
		// 0.45 units, the same as its collider.
		Texture2D texture = new Texture2D (width, height);
		texture.name = name;
		return Sprite.Create (texture, new Rect (0, 0, width, height), new Vector2 (0.5f, 0.5f));
	}

	private static GameObject Picture (string name, GameObject parent, float x, float y, Sprite sprite)
	{
		GameObject obj = Make (name, parent, x, y);
		obj.AddComponent<SpriteRenderer> ().sprite = sprite;
		return obj;
	}

	private static GameObject Button (string name, GameObject parent, float x, float y, float width, float height, GameObject control)
	{
		// The sprite is named after the text that follows the last '_', in lower case; for
		// example, Menu_BTN_GetDiamond gives button_getdiamond. Its pixel size is the world size
		// times 100.
		GameObject obj = Picture (name, parent, x, y, Blank ("button_" + name.Substring (name.LastIndexOf ('_') + 1).ToLowerInvariant (), (int)(width * 100), (int)(height * 100)));
		// The collider matches the sprite's size, so a tap anywhere on the drawn button hits it.
		obj.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		obj.AddComponent<ButtonBehaviour> ().OBJ_GameControl = control;
		return obj;
	}

	// An answer box or a letter tile: its sprite, collider and animator; the script is added after.
	private static GameObject Letter (string name, GameObject parent, float x, float y, float size)
	{
		// Starts with no sprite, so Runner.Screen leaves it out until a sprite is assigned.
		GameObject obj = Picture (name, parent, x, y, null);
		obj.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		obj.AddComponent<Animator> ();
		return obj;
	}

	private static GUIText Text (string name, GameObject parent, float x, float y)
	{
		// The GUIText starts with empty text and white colour, so Screen prints it as "" with no
		// colour.
		return Make (name, parent, x, y).AddComponent<GUIText> ();
	}
}
