using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's main class, beside GameDatas on the game-control object: it starts the game, keeps the
/// diamond count on screen, plays the sounds and speaks to the ad service and to Facebook.
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject OBJ_Layer_Menu;
	public GameObject OBJ_Layer_Play;
	public GameObject OBJ_Layer_Knowledge;
	public GameObject OBJ_Layer_Option;
	public GameObject OBJ_Layer_Confirm;
	public GameObject OBJ_Layer_Finish;
	public GameObject OBJ_Layer_Message;
	public GUIText TXT_Diamond;

	public Color CLR_BTN_Normal;
	public Color CLR_BTN_Touch;
	public Color CLR_Box_Normal;
	public Color CLR_Box_Touch;

	// SP_Players follows POOL_Questions by index; SP_Texts holds a..z at 0..25 and the unknown mark
	// at 26; SP_Ranks holds the five badges.
	public Sprite[] SP_Players;
	public Sprite[] SP_Texts;
	public Sprite[] SP_Ranks;
	public AudioClip SND_Button;
	public AudioClip SND_Win;
	public AudioClip SND_Fail;
	public string moregame_url;

	private GameDatas gameDatas;
	private LayerMenuBehaviour layerMenuBehaviour;
	private LayerPlayBehaviour layerPlayBehaviour;
	private LayerKnowledgeBehaviour layerKnowledgeBehaviour;
	private LayerOptionBehaviour layerOptionBehaviour;
	private LayerConfirmBehaviour layerConfirmBehaviour;
	private LayerFinishBehaviour layerFinishBehaviour;
	private LayerMessageBehaviour layerMessageBehaviour;
	private AudioSource AUS_Sound;

	void Start ()
	{
		gameDatas = GetComponent<GameDatas> ();
		AUS_Sound = GetComponent<AudioSource> ();
		layerMenuBehaviour = OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour> ();
		layerPlayBehaviour = OBJ_Layer_Play.GetComponent<LayerPlayBehaviour> ();
		layerKnowledgeBehaviour = OBJ_Layer_Knowledge.GetComponent<LayerKnowledgeBehaviour> ();
		layerOptionBehaviour = OBJ_Layer_Option.GetComponent<LayerOptionBehaviour> ();
		layerConfirmBehaviour = OBJ_Layer_Confirm.GetComponent<LayerConfirmBehaviour> ();
		layerFinishBehaviour = OBJ_Layer_Finish.GetComponent<LayerFinishBehaviour> ();
		layerMessageBehaviour = OBJ_Layer_Message.GetComponent<LayerMessageBehaviour> ();

		gameDatas.LoadQuestion ();
		gameDatas.LoadAvailableQuestion ();

		layerMenuBehaviour.PrepareResources ();
		layerPlayBehaviour.PrepareResources ();
		layerKnowledgeBehaviour.PrepareResources ();
		layerOptionBehaviour.PrepareResources ();
		layerConfirmBehaviour.PrepareResources ();
		layerFinishBehaviour.PrepareResources ();
		layerMessageBehaviour.PrepareResources ();

		DefineSound ();
		UpdateDiamond (0);

		// First run: 20 free diamonds and the welcome message, whose Ok gives the menu back.
		if (gameDatas.getFirst () == 0) {
			gameDatas.setFirst (1);
			UpdateDiamond (20);
			layerMenuBehaviour.currentLayer = 1;
			ShowMessage (4);
		}
	}

	public void UpdateDiamond (int change)
	{
		gameDatas.setDiamonds (gameDatas.getDiamonds () + change);
		gameDatas.saveDatas ();
		TXT_Diamond.text = "" + gameDatas.getDiamonds ();
	}

	//-------------------------
	// SOUND
	public void DefineSound ()
	{
		// Sound 0 is on, the default; 1 is off.
		AUS_Sound.mute = gameDatas.getSound () == 1;
	}

	public void SoundButton ()
	{
		AUS_Sound.PlayOneShot (SND_Button);
	}

	public void SoundWin ()
	{
		AUS_Sound.PlayOneShot (SND_Win);
	}

	public void SoundFail ()
	{
		AUS_Sound.PlayOneShot (SND_Fail);
	}

	//-------------------------
	// DIAMOND TEXT UNDER THE ENLARGED PICTURE
	public void BlurText ()
	{
		TXT_Diamond.color = new Color (1f, 1f, 1f, 0.3f);
	}

	public void NormalText ()
	{
		TXT_Diamond.color = Color.white;
	}

	//-------------------------
	// ADS
	public void ShowBannerAd ()
	{
		Advertisement.Banner.Show ("banner");
	}

	public void HideBannerAd ()
	{
		Advertisement.Banner.Hide ();
	}

	public void ShowInterstitialAd ()
	{
		if (Advertisement.IsReady ("video")) {
			Advertisement.Show ("video");
		}
	}

	public void ShowRewardedVideo ()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);
		} else {
			ShowMessage (3);
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		if (result == ShowResult.Finished) {
			ShowMessage (0);
			UpdateDiamond (1);
		}
		if (result == ShowResult.Skipped) {
			ShowMessage (1);
		}
		if (result == ShowResult.Failed) {
			ShowMessage (2);
		}
	}

	private void ShowMessage (int result)
	{
		OBJ_Layer_Message.SetActive (true);
		OBJ_Layer_Message.transform.position = Vector2.zero;
		layerMessageBehaviour.currentLayer = 2;
		layerMessageBehaviour.RefreshLayer (result);
	}

	//-------------------------
	// FACEBOOK
	public void FBLogin ()
	{
		FB.LogInWithReadPermissions (new List<string> () { "public_profile" }, AuthCallback);
	}

	private void AuthCallback (ILoginResult result)
	{
		// The option layer shows the avatar and the logout button once logged in.
		if (FB.IsLoggedIn) {
			layerOptionBehaviour.RefreshLayer ();
		}
	}

	public void FBLogout ()
	{
		FB.LogOut ();
	}

	/// <summary>
	/// Shares the entry just solved, by its full name.
	/// </summary>
	public void FBShare ()
	{
		string[] question = gameDatas.POOL_Questions [layerPlayBehaviour.previousQues].Split (';');
		FB.ShareLink (new Uri (moregame_url), "I guessed " + question [3] + "!", "Can you name him from his picture?");
	}

	/// <summary>
	/// Shares the puzzle being played, by its picture, and asks friends for his name.
	/// </summary>
	public void FBScreenshot ()
	{
		FB.ShareLink (new Uri (moregame_url), "Who is this footballer?", "Help me name the player in " + SP_Players [gameDatas.getCurrentQuestion ()].name + ".");
	}

	public void FBKnowledge ()
	{
		int solved = gameDatas.POOL_Questions.Length - gameDatas.available_Question.Count;
		FB.ShareLink (new Uri (moregame_url), "My football knowledge", "I know " + solved + " of " + gameDatas.POOL_Questions.Length + " footballers.");
	}
}
