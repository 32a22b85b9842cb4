/*
 * Each test plays one path of the game through text commands and checks three things: the printed
 * screen, the text written to the console, and the values held in GameDatas. A new game starts
 * with 20 diamonds and 21 entries open, and a solved entry earns one diamond. Most diamond counts
 * below can be traced as 20, plus wins and videos, minus helps. Restart saves the game and loads
 * it again over the same progress file, so checks made after it show what the save kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the start as a player would.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void J01_StartWelcomesOnceAndKeepsProgress ()
	{
		Assert.Contains ("Welcome!", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"20\"", Screen);
		Assert.Equal (21, Datas.available_Question.Count);
		// Earning a diamond before the restart lets the later check tell a saved 21 from the
		// starting 20. Page "1 / 3" fits 21 entries at nine a page (see J10).
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_GetDiamond", "tap Message_BTN_Ok", "tap Menu_BTN_Knowledge");
		Assert.Contains ("Knowledge_TXT_Page  \"1 / 3\"", Screen);

		// The welcome message is gone after the restart, so the first-start state was saved with
		// the rest.
		Restart ();
		Assert.DoesNotContain ("Welcome!", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"21\"", Screen);
		Assert.Equal (21, Datas.available_Question.Count);
	}

	[Fact]
	public void J02_PlayFillsBoxesAndAWinIsSaved ()
	{
		StartPuzzle ();
		int id = Datas.getCurrentQuestion ();
		string answer = Answer ();
		// The picture is named by the entry number in two digits, so entry 7 shows picture_07.
		Assert.Contains ("Play_OBJ_Pictures  picture_" + id.ToString ("00"), Screen);
		string tiles = string.Concat (Letters ("Play_Tile").Values);
		Assert.All (answer, letter => Assert.Contains (letter, tiles));

		Spell (answer.Substring (0, 1));
		Assert.Equal (answer.Substring (0, 1), Letters ("Play_Box") [0]);
		// Tapping a filled box empties it and returns its letter, so all 14 tiles show again.
		Do ("tap Play_Box0");
		Assert.Empty (Letters ("Play_Box"));
		Assert.Equal (14, Letters ("Play_Tile").Count);

		// Clears the console text so that the sound and ad checks below see only what the full
		// spelling printed.
		Output ();
		Spell (answer);
		string said = Output ();
		Assert.Contains ("sound: win", said);
		Assert.Contains ("ad: video", said);
		// The finish layer appears only after a wait, not on the tap that completes the word.
		Assert.DoesNotContain ("Finish_BTN_Next", Screen);
		Do ("wait 1");
		Assert.Contains ("Finish_OBJ_Title  title_perfect", Screen);
		// No help was used, so the title is perfect. The win adds one diamond to 20, and the entry
		// is saved with status 1 and dropped from the available list.
		Assert.Contains ("Game_TXT_Diamond  \"21\"", Screen);
		Assert.Equal (1, Datas.getQuestionStatus (id));
		Assert.DoesNotContain (id, Datas.available_Question);
	}

	[Fact]
	public void J03_ContinueKeepsTheBoard ()
	{
		StartPuzzle ();
		string answer = Answer ();
		// The hint fills box 0 in green and the spelled letter fills box 1. Leaving to the menu
		// and pressing Play must rebuild the same screen, colours included.
		Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Ok");
		Spell (answer.Substring (1, 1));
		string board = Screen;
		Do ("tap Play_BTN_Back", "tap Menu_BTN_Play");
		Assert.Equal (board, Screen);
		Assert.Equal (answer.Substring (0, 1) + "  green", Letters ("Play_Box") [0]);
		Assert.Equal (answer.Substring (1, 1), Letters ("Play_Box") [1]);
	}

	[Fact]
	public void J04_HintShowsTheNextLetterForADiamond ()
	{
		StartPuzzle ();
		string answer = Answer ();
		// Closing the confirmation spends nothing and fills nothing. Only Ok takes a diamond and
		// counts one diamond use for the entry.
		Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Close");
		Assert.Empty (Letters ("Play_Box"));
		Assert.Contains ("Game_TXT_Diamond  \"20\"", Screen);

		Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Ok");
		Assert.Equal (answer.Substring (0, 1) + "  green", Letters ("Play_Box") [0]);
		Assert.Contains ("Game_TXT_Diamond  \"19\"", Screen);
		Assert.Equal (1, Datas.getCurrentDiamondUse ());
	}

	[Fact]
	public void J05_FindWrongMarksTheFirstWrongLetter ()
	{
		StartPuzzle ();
		string answer = Answer ();
		Spell (answer.Substring (0, 1));
		// Spells a tile whose letter differs from the answer's second letter, so box 1 is wrong
		// while box 0 is right.
		Spell (Letters ("Play_Tile").Values.First (letter => letter != answer.Substring (1, 1)));
		Do ("tap Play_BTN_FindWrong", "tap Confirm_BTN_Ok");
		// Only the wrong box turns red, and the check costs one diamond.
		Assert.EndsWith ("red", Letters ("Play_Box") [1]);
		Assert.DoesNotContain ("red", Letters ("Play_Box") [0]);
		Assert.Contains ("Game_TXT_Diamond  \"19\"", Screen);
	}

	[Fact]
	public void J06_SkipGivesAnotherEntryAndPlayGoesOn ()
	{
		StartPuzzle ();
		Spell (Answer ().Substring (0, 1));
		// Skipping costs a diamond, clears the board and loads another entry. Answer is read again
		// below because the current entry has changed.
		Do ("tap Play_BTN_Skip", "tap Confirm_BTN_Ok");
		Assert.Contains ("Game_TXT_Diamond  \"19\"", Screen);
		Assert.Empty (Letters ("Play_Box"));
		Assert.Contains ("Play_OBJ_PicBack", Screen);

		Spell (Answer ().Substring (0, 1));
		Assert.Single (Letters ("Play_Box"));
	}

	[Fact]
	public void J07_PictureEnlargesAndOnlyCloseAnswers ()
	{
		StartPuzzle ();
		// Tapping the picture enlarges it from scale 0.5 to 1 over a blurred background. While it
		// is enlarged, Hint opens no confirmation; Close restores normal play.
		Do ("tap Play_OBJ_PicBack");
		Assert.Contains ("Play_OBJ_BlurBg", Screen);
		Assert.Equal (1f, GameObject.Find ("Play_OBJ_Pictures").transform.localScale.x);
		Do ("tap Play_BTN_Hint");
		Assert.DoesNotContain ("Confirm_BTN_Ok", Screen);

		Do ("tap Play_BTN_Close");
		Assert.DoesNotContain ("Play_OBJ_BlurBg", Screen);
		Assert.Equal (0.5f, GameObject.Find ("Play_OBJ_Pictures").transform.localScale.x);
		Spell (Answer ().Substring (0, 1));
		Assert.Single (Letters ("Play_Box"));
	}

	[Fact]
	public void J08_AWatchedVideoGivesADiamond ()
	{
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_GetDiamond");
		Assert.Contains ("Received 1 Diamond", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"21\"", Screen);
		// Each video adds one diamond, whether from the menu or from the Diamond button in play:
		// 20, then 21, then 22.
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_Play", "tap Play_BTN_Diamond");
		Assert.Contains ("Game_TXT_Diamond  \"22\"", Screen);
		Do ("tap Message_BTN_Ok");
		Assert.Equal (22, Datas.getDiamonds ());
	}

	[Fact]
	public void J09_FinishLayerNextVideoAndShare ()
	{
		StartPuzzle ();
		int solved = Datas.getCurrentQuestion ();
		Spell (Answer ());
		Do ("wait 1");
		Output ();
		Do ("tap Finish_BTN_Share_FB");
		Assert.Contains ("facebook: share", Output ());

		// The win brings 21 and the video one more, 22. The video button then disappears, so it
		// works once per finish.
		Do ("tap Finish_BTN_Video");
		Assert.Contains ("Received 1 Diamond", Screen);
		Do ("tap Message_BTN_Ok");
		Assert.DoesNotContain ("Finish_BTN_Video", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"22\"", Screen);

		// Next loads another entry and closes the finish layer. Tapping the picture afterwards
		// shows the play layer takes taps again.
		Do ("tap Finish_BTN_Next");
		Assert.DoesNotContain ("Finish_BTN_Next", Screen);
		Assert.NotEqual (solved, Datas.getCurrentQuestion ());
		Do ("tap Play_OBJ_PicBack");
		Assert.Contains ("Play_OBJ_BlurBg", Screen);
	}

	[Fact]
	public void J10_BrowseCountsPagesAndOpensEntries ()
	{
		// Entry 0 saved as solved gives one S rank and leaves 20 of 21 unknown.
		Datas.setQuestionStatus (0, 1);
		Restart ();
		Do ("tap Menu_BTN_Knowledge");
		Assert.Contains ("Knowledge_TXT_RankS  \"1\"", Screen);
		Assert.Contains ("Knowledge_TXT_Unknow  \"20\"", Screen);
		Assert.Contains ("Knowledge_Entry0_Rank  rank_s", Screen);
		Assert.Contains ("Knowledge_Entry1_Rank  rank_unknown", Screen);

		Do ("tap Knowledge_Entry0");
		Assert.Contains ("Play_OBJ_Pictures  picture_00", Screen);
		Assert.Equal ("aguero", string.Concat (Letters ("Play_Box").Values));
		Assert.DoesNotContain ("Play_BTN_Hint", Screen);
		// A solved entry opened from browsing shows its letters and no Hint button. Entry 0 of
		// page 2 is picture_09, so a page holds nine entries, and an unsolved entry shows every
		// box as unknown.
		Do ("tap Play_Box0", "tap Play_BTN_Back", "tap Knowledge_BTN_Next");
		Assert.Contains ("Knowledge_TXT_Page  \"2 / 3\"", Screen);
		Do ("tap Knowledge_Entry0");
		Assert.Contains ("Play_OBJ_Pictures  picture_09", Screen);
		Assert.All (Letters ("Play_Box").Values, letter => Assert.Equal ("unknown", letter));

		Output ();
		Do ("tap Play_BTN_Back", "tap Knowledge_BTN_Previous", "tap Knowledge_BTN_Share");
		Assert.Contains ("Knowledge_TXT_Page  \"1 / 3\"", Screen);
		Assert.Contains ("facebook: share", Output ());
		Do ("tap Knowledge_BTN_Back");
		Assert.Contains ("Menu_BTN_Play", Screen);
		// Opening entries from browsing leaves getPlay at 0.
		Assert.Equal (0, Datas.getPlay ());
	}

	[Fact]
	public void J11_Options ()
	{
		// After one tap the button shows sound_off and getSound reads 1. That is why Rate and More
		// below print no sound line, and why the AudioSource is muted after the restart.
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_Option", "tap Option_BTN_Sound");
		Assert.Contains ("Option_BTN_Sound  sound_off", Screen);
		Assert.Equal (1, Datas.getSound ());
		Output ();
		Do ("tap Option_BTN_Rate", "tap Option_BTN_More");
		string said = Output ();
		Assert.DoesNotContain ("sound:", said);
		Assert.Contains ("open url: https://play.google.com/store/apps/details", said);
		Assert.Contains ("open url: https://play.google.com/store/apps/developer", said);

		// The first tap logs in, showing the avatar and a logout button; the second tap logs out.
		Do ("tap Option_BTN_Facebook");
		Assert.Contains ("Option_OBJ_User_FB  facebook_avatar", Screen);
		Assert.Contains ("Option_BTN_Facebook  facebook_logout", Screen);
		Do ("tap Option_BTN_Facebook");
		Assert.Contains ("Option_BTN_Facebook  facebook_login", Screen);

		Do ("tap Option_BTN_Close");
		Assert.Contains ("Menu_BTN_Play", Screen);
		Restart ();
		Assert.True (GameObject.Find ("GameControl").GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void J12_EscapeAsksToQuitEveryTime ()
	{
		Do ("tap Message_BTN_Ok");
		// Runs twice to check that a closed quit prompt comes back on the next Escape.
		for (int i = 0; i < 2; i++) {
			Do ("key Escape");
			Assert.Contains ("You really want to quit?", Screen);
			Do ("tap Confirm_BTN_Close");
			Assert.DoesNotContain ("Confirm_BTN_Ok", Screen);
		}
		Do ("tap Menu_BTN_Knowledge");
		Assert.Contains ("Knowledge_TXT_Page", Screen);
		// Confirming the prompt only sets Engine.quitRequested, so the test can still check it.
		Do ("tap Knowledge_BTN_Back", "key Escape", "tap Confirm_BTN_Ok");
		Assert.True (Engine.quitRequested);
	}

	[Fact]
	public void J13_AllSolvedOffersMoreGames ()
	{
		// With every entry solved but 7, Play can only give entry 7. Once it is won, Next returns
		// to the menu because none are left.
		SolveAllBut (7);
		Do ("tap Menu_BTN_Play");
		Spell (Answer ());
		Do ("wait 1", "tap Finish_BTN_Next");
		Assert.Contains ("Menu_BTN_Play", Screen);

		// With all entries solved, Play shows the completion prompt every time. Ok opens the
		// developer page in the store, and the menu still works afterwards.
		Do ("tap Menu_BTN_Play");
		Assert.Contains ("Wow!! You completed this game!", Screen);
		Do ("tap Confirm_BTN_Close", "tap Menu_BTN_Play");
		Assert.Contains ("Wow!! You completed this game!", Screen);
		Output ();
		Do ("tap Confirm_BTN_Ok");
		Assert.Contains ("open url: https://play.google.com/store/apps/developer", Output ());
		Do ("tap Menu_BTN_Option");
		Assert.Contains ("Option_BTN_Sound", Screen);
	}

	[Fact]
	public void J14_ShareFromPlay ()
	{
		StartPuzzle ();
		Output ();
		// Sharing from play prints the question shown to the player.
		Do ("tap Play_BTN_Share");
		Assert.Contains ("facebook: share \"Who is this footballer?\"", Output ());
	}

	[Fact]
	public void J15_AdsAroundTheScreens ()
	{
		StartPuzzle ();
		Output ();
		// The banner shows with the confirmation and hides when it closes. Going back to the menu
		// prints a video ad, and so does Escape there.
		Do ("tap Play_BTN_Hint");
		Assert.Contains ("ad: banner shown", Output ());
		Do ("tap Confirm_BTN_Close");
		Assert.Contains ("ad: banner hidden", Output ());
		Do ("tap Play_BTN_Back");
		Assert.Contains ("ad: video", Output ());
		Do ("key Escape");
		Assert.Contains ("ad: video", Output ());
	}

	[Fact]
	public void J16_KeysStepThroughEntries ()
	{
		StartPuzzle ();
		int id = Datas.getCurrentQuestion ();
		// Keeps both steps inside 0 to 20: entry 20 has no next entry, so it steps back with Z to
		// 19 and then forward with Space to 20.
		int step = id < 20 ? 1 : -1;
		Do (step == 1 ? "key Space" : "key Z");
		Assert.Contains ("Play_OBJ_Pictures  picture_" + (id + step).ToString ("00"), Screen);
		Do (step == 1 ? "key Z" : "key Space");
		Assert.Contains ("Play_OBJ_Pictures  picture_" + id.ToString ("00"), Screen);
		Assert.Equal (id, Datas.getCurrentQuestion ());
	}

	[Fact]
	public void J17_ShowAllFillsEveryBoxForFiveDiamonds ()
	{
		StartPuzzle ();
		int id = Datas.getCurrentQuestion ();
		string answer = Answer ();
		string first = answer.Substring (0, 1);
		// A wrong first letter, and every tile of the right one in later boxes.
		Spell (Letters ("Play_Tile").Values.First (letter => letter != first));
		Spell (string.Concat (Letters ("Play_Tile").Values.Where (letter => letter == first)));
		// ShowAll is called directly, not through a button. After the wait every box holds its
		// answer letter, and Substring cuts off any colour word, so the wrong and misplaced
		// letters have been replaced.
		Play.ShowAll ();
		Do ("wait 2");
		Assert.Equal (answer, string.Concat (Letters ("Play_Box").Values.Select (letter => letter.Substring (0, 1))));
		Assert.Contains ("Finish_BTN_Next", Screen);
		// 20, less 5 for showing all, plus 1 for the win, gives 16. The entry is saved with status
		// 6.
		Assert.Equal (16, Datas.getDiamonds ());
		Assert.Equal (6, Datas.getQuestionStatus (id));
	}

	[Fact]
	public void J18_TheCameraKeepsTheWorldAtAspect0_6 ()
	{
		// Screen.width is static and shared by all tests, so finally sets it back to 600 even if
		// the assertion fails. Restart starts the game after the change.
		UnityEngine.Screen.width = 800;
		try {
			Restart ();
			Assert.Equal (2.1f, Camera.main.ScreenToWorldPoint (new Vector3 (800, 500, 0)).x, 3);
		} finally {
			UnityEngine.Screen.width = 600;
		}
	}
}
