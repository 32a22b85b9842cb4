/*
 * Each test drives one rule to its edges and checks the screen, the printed text and GameDatas.
 * The rules covered are status badges, help costs and free checks, page limits, ad results, reset
 * and failed answers. Diamonds start at 20, so a count still at 20 shows nothing was charged or
 * paid.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void StatusGivesTheBadgeAndTheBrowseCount ()
	{
		// Entries 0 to 5 get statuses 1 to 6 and entry 6 stays 0. The badges then read s, a, a, b,
		// b, c, unknown: status 1 is S, 2 and 3 are A, 4 and 5 are B, 6 is C.
		for (int i = 0; i < 6; i++) {
			Datas.setQuestionStatus (i, i + 1);
		}
		Restart ();
		Do ("tap Menu_BTN_Knowledge");
		string[] badges = { "rank_s", "rank_a", "rank_a", "rank_b", "rank_b", "rank_c", "rank_unknown" };
		for (int i = 0; i < badges.Length; i++) {
			// The newline stops a badge from matching only the start of a longer value.
			Assert.Contains ("Knowledge_Entry" + i + "_Rank  " + badges [i] + "\n", Screen);
		}
		Assert.Contains ("Knowledge_TXT_RankS  \"1\"", Screen);
		Assert.Contains ("Knowledge_TXT_RankA  \"2\"", Screen);
		Assert.Contains ("Knowledge_TXT_RankB  \"2\"", Screen);
		Assert.Contains ("Knowledge_TXT_RankC  \"1\"", Screen);
		// 15 unknown is 21 entries less the 6 that were given a status.
		Assert.Contains ("Knowledge_TXT_Unknow  \"15\"", Screen);
	}

	[Fact]
	public void ARestoredBoardCountsItsLettersAndHints ()
	{
		StartPuzzle ();
		int id = Datas.getCurrentQuestion ();
		string answer = Answer ();
		// Box 0 gets the hint and boxes 1 and 2 the next letters, then tapping box 2 takes its
		// letter back. One hinted and one spelled letter must survive the restart.
		Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Ok");
		Spell (answer.Substring (1, 2));
		Do ("tap Play_Box2");
		string board = Screen;

		Restart ();
		Do ("tap Menu_BTN_Play");
		Assert.Equal (board, Screen);
		// Spelling from index 2 fills the rest. One hint gives title great and status 2, between
		// perfect (1) and the good that three hints give.
		Spell (answer.Substring (2));
		Do ("wait 1");
		Assert.Contains ("Finish_OBJ_Title  title_great", Screen);
		Assert.Equal (2, Datas.getQuestionStatus (id));
	}

	[Fact]
	public void ThreeHintsGiveTheLowestTitle ()
	{
		StartPuzzle ();
		string answer = Answer ();
		for (int i = 0; i < 3; i++) {
			// Three hints fill boxes 0 to 2, so spelling starts at index 3. 20, less 3, plus 1 for
			// the win, leaves 18.
			Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Ok");
		}
		Spell (answer.Substring (3));
		Do ("wait 1");
		Assert.Contains ("Finish_OBJ_Title  title_good", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"18\"", Screen);
	}

	[Fact]
	public void FindWrongChargesNothingWhenNothingIsWrong ()
	{
		StartPuzzle ();
		// Asked on an empty board and again with two right letters; neither marks a box nor takes
		// a diamond.
		Do ("tap Play_BTN_FindWrong", "tap Confirm_BTN_Ok");
		Spell (Answer ().Substring (0, 2));
		Do ("tap Play_BTN_FindWrong", "tap Confirm_BTN_Ok");
		Assert.DoesNotContain ("red", Screen);
		Assert.Equal (20, Datas.getDiamonds ());
		Assert.Equal (0, Datas.getCurrentDiamondUse ());
	}

	[Fact]
	public void WithNoDiamondsHelpOffersAVideo ()
	{
		// Set before the puzzle starts, so every paid help meets an empty count.
		Datas.setDiamonds (0);
		StartPuzzle ();
		Do ("tap Play_BTN_Hint", "tap Confirm_BTN_Ok");
		Assert.Contains ("Not enough Diamond. Get more?", Screen);
		Do ("tap Confirm_BTN_Close");
		Assert.Empty (Letters ("Play_Box"));
		Spell (Answer ().Substring (0, 1));
		Assert.Single (Letters ("Play_Box"));

		// Skip also needs a diamond. Accepting the video grants one but does not carry out the
		// skip, so the same entry takes its second letter as box 2.
		Do ("tap Play_BTN_Skip", "tap Confirm_BTN_Ok");
		Assert.Contains ("Not enough Diamond. Get more?", Screen);
		Output ();
		Do ("tap Confirm_BTN_Ok");
		Assert.Contains ("ad: rewardedVideo", Output ());
		Assert.Contains ("Received 1 Diamond", Screen);
		Do ("tap Message_BTN_Ok");
		Assert.Equal (1, Datas.getDiamonds ());
		Spell (Answer ().Substring (1, 1));
		Assert.Equal (2, Letters ("Play_Box").Count);
	}

	[Fact]
	public void BrowsePagesStopAtBothEnds ()
	{
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_Knowledge", "tap Knowledge_BTN_Previous");
		Assert.Contains ("Knowledge_TXT_Page  \"1 / 3\"", Screen);
		Assert.Contains ("Knowledge_Entry0_Picture  picture_00", Screen);
		Do ("tap Knowledge_BTN_Next", "tap Knowledge_BTN_Next", "tap Knowledge_BTN_Next");
		Assert.Contains ("Knowledge_TXT_Page  \"3 / 3\"", Screen);
		Assert.Contains ("Knowledge_Entry2_Picture  picture_20", Screen);
		Assert.DoesNotContain ("Knowledge_Entry3_Picture", Screen);
		// Page 3 holds only entries 18 to 20, so tapping a fourth slot opens nothing.
		Do ("tap Knowledge_Entry3");
		Assert.Contains ("Knowledge_TXT_Page  \"3 / 3\"", Screen);
		Assert.DoesNotContain ("Play_OBJ_Pictures", Screen);
	}

	[Fact]
	public void EveryVideoResultButFinishedGivesNothing ()
	{
		Do ("tap Message_BTN_Ok");
		string[][] results = { new[] { "skipped", "The video was skipped" }, new[] { "failed", "The video failed to be shown" }, new[] { "none", "No video available at the moment" } };
		foreach (string[] result in results) {
			// ADS_RESULT picks the video result. Skipped and failed still print a rewarded video,
			// none prints nothing, and each shows only its message with no diamond.
			Environment.SetEnvironmentVariable ("ADS_RESULT", result [0]);
			Output ();
			Do ("tap Menu_BTN_GetDiamond");
			Assert.Contains (result [1], Screen);
			Assert.Equal (result [0] != "none", Output ().Contains ("ad: rewardedVideo"));
			Do ("tap Message_BTN_Ok");
			Assert.DoesNotContain ("Message_BTN_Ok", Screen);
		}
		Assert.Equal (20, Datas.getDiamonds ());
	}

	[Fact]
	public void ResetKeepsOnlyFirstAndTheDiamonds ()
	{
		StartPuzzle ();
		Spell (Answer ());
		// One win leaves 21 diamonds and 20 open entries; closing the reset prompt must change
		// neither.
		Do ("wait 1", "tap Finish_BTN_Next", "tap Play_BTN_Back", "tap Menu_BTN_Option", "tap Option_BTN_ResetGame", "tap Confirm_BTN_Close");
		Assert.Equal (21, Datas.getDiamonds ());
		Assert.Equal (20, Datas.available_Question.Count);
		// Confirming the reset asks to quit and sets getPlay to 0, but keeps getFirst at 1 and the
		// diamonds. After the restart all 21 entries are open again.
		Do ("tap Option_BTN_ResetGame", "tap Confirm_BTN_Ok");
		Assert.True (Engine.quitRequested);
		Assert.Equal (1, Datas.getFirst ());
		Assert.Equal (21, Datas.getDiamonds ());
		Assert.Equal (0, Datas.getPlay ());

		Restart ();
		Assert.DoesNotContain ("Welcome!", Screen);
		Assert.Contains ("Game_TXT_Diamond  \"21\"", Screen);
		Assert.Equal (21, Datas.available_Question.Count);
	}

	[Fact]
	public void AWrongAnswerFailsAndSavesNothing ()
	{
		StartPuzzle ();
		int id = Datas.getCurrentQuestion ();
		string answer = Answer ();
		Output ();
		// The answer's letters rotated by one place fill every box. The fail sound plays, and no
		// status, removal or diamond is saved.
		Spell (answer.Substring (1) + answer.Substring (0, 1));
		Assert.Contains ("sound: fail", Output ());
		Do ("wait 2");
		Assert.DoesNotContain ("Finish_BTN_Next", Screen);
		Assert.Equal (0, Datas.getQuestionStatus (id));
		Assert.Contains (id, Datas.available_Question);
		Assert.Equal (20, Datas.getDiamonds ());
	}
}
