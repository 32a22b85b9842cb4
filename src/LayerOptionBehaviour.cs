/*
 * Runs an options panel: while currentLayer is 0, each frame maps the pointer into world space,
 * hit-tests six button colliders, shows pressed or released feedback through ButtonBehaviour and
 * acts when the button is released. PrepareResources must run before input arrives, because it
 * caches every component that the touch handling and the Facebook callback read. Closing the panel
 * hands control to the menu layer, and resetting hands it to the confirm layer. RefreshLayer
 * fetches the profile picture and matches the sprites to the login state.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class LayerOptionBehaviour : MonoBehaviour 
{
	public GameObject OBJ_GameControl;
	public GameObject OBJ_Layer_Menu;
	public GameObject OBJ_Layer_Confirm;

	public GameObject BTN_Close;
	public GameObject BTN_Sound;
	public GameObject BTN_ResetGame;
	public GameObject BTN_Rate;
	public GameObject BTN_More;
	public GameObject BTN_Facebook;
	public GameObject OBJ_User_FB;

	
	GameController gameController;
	GameDatas gameDatas;
	LayerMenuBehaviour layerMenuBehaviour;
	LayerConfirmBehaviour layerConfirmBehaviour;

	ButtonBehaviour buttonBehaviour_Close;
	ButtonBehaviour buttonBehaviour_Sound;
	ButtonBehaviour buttonBehaviour_ResetGame;
	ButtonBehaviour buttonBehaviour_Rate;
	ButtonBehaviour buttonBehaviour_More;
	ButtonBehaviour buttonBehaviour_Facebook;

	Collider2D COL2_BTN_Close;
	Collider2D COL2_BTN_Sound;
	Collider2D COL2_BTN_ResetGame;
	Collider2D COL2_BTN_Rate;
	Collider2D COL2_BTN_More;
	Collider2D COL2_BTN_Facebook;

	SpriteRenderer SPR_BTN_Sound;
	SpriteRenderer SPR_BTN_Facebook;
	SpriteRenderer SPR_BTN_Twitter;
	SpriteRenderer SPR_OBJ_User_FB;
	public Sprite[] SP_BTN_Sound;
	public Sprite[] SP_BTN_Facebook;
	public Sprite SP_OBJ_User_FB;

	/// <summary>
	/// 0 reads input. 2 counts down timeCharge and then returns to 0. Any other value, such as the
	/// 1 set on reset, leaves the panel idle until other code changes it.
	/// </summary>
	public int currentLayer;
	float timeCharge = 0.5f;

	
	void Start () 
	{
		
	}

	void Update ()
	{
		if(currentLayer == 0)
		{
			// Input.mousePosition is in pixels, so it is converted through the main camera to
			// compare with the colliders' world positions.
			Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			TouchOnButtons(touchPos);
		}
		if(currentLayer == 2)
		{
			// At 60 fps deltaTime is about 0.0167, so roughly 30 frames pass before input resumes.
			// The timer is then restored to 0.5 for the next time.
			timeCharge -= Time.deltaTime;
			if(timeCharge <= 0)
			{
				currentLayer = 0;
				timeCharge = 0.5f;
			}
		}

	}

	public void PrepareResources()
	{
		gameController = OBJ_GameControl.GetComponent<GameController> ();
		gameDatas = OBJ_GameControl.GetComponent<GameDatas> ();
		layerMenuBehaviour = OBJ_Layer_Menu.GetComponent<LayerMenuBehaviour> ();
		layerConfirmBehaviour = OBJ_Layer_Confirm.GetComponent<LayerConfirmBehaviour> ();
		buttonBehaviour_Close = BTN_Close.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Sound = BTN_Sound.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_ResetGame = BTN_ResetGame.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Rate = BTN_Rate.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_More = BTN_More.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Facebook = BTN_Facebook.GetComponent<ButtonBehaviour> ();
		buttonBehaviour_Close.PrepareResources ();
		buttonBehaviour_Facebook.PrepareResources ();
		buttonBehaviour_ResetGame.PrepareResources ();
		buttonBehaviour_Rate.PrepareResources ();
		buttonBehaviour_More.PrepareResources ();
		buttonBehaviour_Sound.PrepareResources ();

		COL2_BTN_Close = BTN_Close.GetComponent<Collider2D> ();
		COL2_BTN_Sound = BTN_Sound.GetComponent<Collider2D> ();
		COL2_BTN_ResetGame = BTN_ResetGame.GetComponent<Collider2D> ();
		COL2_BTN_Rate = BTN_Rate.GetComponent<Collider2D> ();
		COL2_BTN_More = BTN_More.GetComponent<Collider2D> ();
		COL2_BTN_Facebook = BTN_Facebook.GetComponent<Collider2D> ();
		SPR_BTN_Sound = BTN_Sound.GetComponent<SpriteRenderer> ();
		SPR_BTN_Facebook = BTN_Facebook.GetComponent<SpriteRenderer> ();
		SPR_OBJ_User_FB = OBJ_User_FB.GetComponent<SpriteRenderer> ();
		// The stored sound setting doubles as the index into SP_BTN_Sound, so the array needs an
		// entry for every value getSound returns.
		SPR_BTN_Sound.sprite = SP_BTN_Sound [gameDatas.getSound ()];
		// Starts the panel at x = 10, the same position the close action returns it to.
		gameObject.transform.position = new Vector2(10, 0);
	}

	public void RefreshLayer()
	{
		StartCoroutine (GetPicture ());
	}

	public IEnumerator GetPicture()
	{
		yield return new WaitForEndOfFrame ();
		// The request completes asynchronously, one frame-end after RefreshLayer, and
		// ProfilePhotoCallback applies the result.
		FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
	}

	void ProfilePhotoCallback(IGraphResult result) 
	{
		// When logged out, the default avatar and Facebook sprite 0 are set. When logged in,
		// sprites change only if the request returned a texture and no error; otherwise the
		// previous ones stay.
		if (FB.IsLoggedIn) {
			if (string.IsNullOrEmpty (result.Error) && result.Texture != null) {
				// Cuts a 50 by 50 pixel region from the texture's bottom-left corner, pivoted at
				// its centre.
				Sprite profilePhoto = Sprite.Create (result.Texture, new Rect (0, 0, 50, 50), new Vector2 (0.5f, 0.5f));
				SPR_OBJ_User_FB.sprite = profilePhoto;
				SPR_BTN_Facebook.sprite = SP_BTN_Facebook [1];
			}
		} else {
			SPR_OBJ_User_FB.sprite = SP_OBJ_User_FB;
			SPR_BTN_Facebook.sprite = SP_BTN_Facebook [0];
		}
	}

	void TouchOnButtons(Vector2 touchPos)
	{
		// On the press frame GetMouseButton is also true, so the held block below runs in the same
		// frame as well.
		if(Input.GetMouseButtonDown(0))
		{
			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Close.TouchButton ();
			}
			if(COL2_BTN_Facebook == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Facebook.TouchButton ();
			}
			if(COL2_BTN_ResetGame == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_ResetGame.TouchButton ();
			}
			if(COL2_BTN_Rate == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Rate.TouchButton ();
			}
			if(COL2_BTN_More == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_More.TouchButton ();
			}
			if(COL2_BTN_Sound == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Sound.TouchButton ();
			}
		}
		// While the pointer is held, a button shows pressed only while the pointer stays over it,
		// so dragging off releases it visually.
		if(Input.GetMouseButton(0))
		{
			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Close.TouchButton ();
			}
			else
			{
				buttonBehaviour_Close.ReleaseButton ();
			}
			if(COL2_BTN_Facebook == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Facebook.TouchButton ();
			}
			else
			{
				buttonBehaviour_Facebook.ReleaseButton ();
			}
			if(COL2_BTN_ResetGame == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_ResetGame.TouchButton ();
			}
			else
			{
				buttonBehaviour_ResetGame.ReleaseButton ();
			}
			if(COL2_BTN_Rate == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Rate.TouchButton ();
			}
			else
			{
				buttonBehaviour_Rate.ReleaseButton ();
			}
			if(COL2_BTN_More == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_More.TouchButton ();
			}
			else
			{
				buttonBehaviour_More.ReleaseButton ();
			}
			if(COL2_BTN_Sound == Physics2D.OverlapPoint(touchPos))
			{
				buttonBehaviour_Sound.TouchButton ();
				// Previews the toggled state: with sound 0 it shows sprite 1, and with sound 1 it
				// shows sprite 0.
				if(gameDatas.getSound() == 0)
				{
					SPR_BTN_Sound.sprite = SP_BTN_Sound [1];
				}
				else
				{
					SPR_BTN_Sound.sprite = SP_BTN_Sound [0];
				}
			}
			else
			{
				buttonBehaviour_Sound.ReleaseButton ();
				SPR_BTN_Sound.sprite = SP_BTN_Sound [gameDatas.getSound()];
			}

		}
		if(Input.GetMouseButtonUp(0))
		{
			// All buttons are released first, then only the button under the release point acts. A
			// press that began elsewhere still fires if released over a button.
			buttonBehaviour_Close.ReleaseButton ();
			buttonBehaviour_Facebook.ReleaseButton ();
			buttonBehaviour_ResetGame.ReleaseButton ();
			buttonBehaviour_More.ReleaseButton ();
			buttonBehaviour_Rate.ReleaseButton ();
			buttonBehaviour_Sound.ReleaseButton ();
			if(COL2_BTN_Close == Physics2D.OverlapPoint(touchPos))
			{
				gameController.HideBannerAd ();
				layerMenuBehaviour.currentLayer = 2;
				layerMenuBehaviour.ShowObject ();
				gameObject.transform.position = new Vector2(10, 0);
			}
			if(COL2_BTN_Facebook == Physics2D.OverlapPoint(touchPos))
			{
				if(!FB.IsLoggedIn)
				{
					gameController.FBLogin ();
				}
				else
				{
					gameController.FBLogout ();
					SPR_BTN_Facebook.sprite = SP_BTN_Facebook [0];
				}
			}
			if(COL2_BTN_ResetGame == Physics2D.OverlapPoint(touchPos))
			{
				// State 1 halts this panel's input while the confirm layer, moved to the origin,
				// takes over.
				currentLayer = 1;
				OBJ_Layer_Confirm.SetActive(true);
				OBJ_Layer_Confirm.transform.position = Vector2.zero;
				layerConfirmBehaviour.currentLayer = 2;
				layerConfirmBehaviour.RefreshLayer (6);
			}
			if(COL2_BTN_Rate == Physics2D.OverlapPoint(touchPos))
			{
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melsatec.countriesquiz");
			}
			if(COL2_BTN_More == Physics2D.OverlapPoint(touchPos))
			{
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Yellow+Lantern+Mobile+Games");
			}
			if(COL2_BTN_Sound == Physics2D.OverlapPoint(touchPos))
			{
				if(gameDatas.getSound() == 0)
				{
					gameDatas.setSound (1);
				}
				else
				{
					gameDatas.setSound (0);
				}

				// Saves the toggled setting before refreshing the sprite and letting the
				// controller apply it.
				gameDatas.saveDatas();
				SPR_BTN_Sound.sprite = SP_BTN_Sound [gameDatas.getSound()];
				gameController.DefineSound();
			}
		}
	}
}
