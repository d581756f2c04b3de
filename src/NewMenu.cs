/*
 * Runs the main menu scene. On start it sets up ads if needed, runs menu actions and a one-time
 * sign-in when gameConfigs.mee is set, turns the music and sound preferences on, grows the six
 * buttons in with elastic tweens and starts background music. Clicks arrive as strings in
 * ButtonActions, which plays a click sound and opens a view, a store link or another scene; Escape
 * shows the exit view.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class NewMenu : MonoBehaviour {

	public GameObject PlayBtn;
	public GameObject AchBtn;
	public GameObject LdbBtn;
	public GameObject SettingsBtn;
	public GameObject Storebtn;
	public GameObject MGBtn;
	/// <summary>
	/// Static, so it keeps its value across scene loads in one run; once true, later menu visits
	/// skip the sign-in check.
	/// </summary>
	public static bool testSignin;
	// Use this for initialization
	void Start () {
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		}
		if(gameConfigs.mee){
			gameConfigs.mee.runActions(gameConfigs.MENU_page,1);
			PlusButtonsAPIExample.mee.ShoweButtons();



			if(!NewMenu.testSignin){
				if(!Prime31.PlayGameServices.isSignedIn())
					Prime31.PlayGameServices.authenticate();
				NewMenu.testSignin=true;
			}
		}


		// Both flags are written as 1 on every menu start, so any value saved elsewhere is
		// replaced each time the menu loads.
		PlayerPrefs.SetInt("MusicBool",1);
		PlayerPrefs.SetInt("SoundBool",1);

		// ScaleFrom starts each button at zero size and grows it to its scene scale; the Play
		// button takes 1.5 s, the rest 1.2 s.
		iTween.ScaleFrom(PlayBtn.gameObject, iTween.Hash("x", 0, "y",0,"time", 1.5f,"easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(AchBtn.gameObject, iTween.Hash("x", 0, "y",0,"time", 1.2f,"easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom (LdbBtn.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(SettingsBtn.gameObject, iTween.Hash("x", 0, "y",0,"time", 1.2f,"easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(Storebtn.gameObject, iTween.Hash("x", 0, "y",0,"time", 1.2f,"easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom (MGBtn.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));

		SoundController.Static.PlayBg ();
	}
	
	// Update is called once per frame
	void Update (){
       
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            WebViewExit.instance.ShowExit();
        }
	}
	
	public void ButtonActions(string ClickedBtn)
	{
		if(ClickedBtn == "Play")
		{
			SoundController.Static.PlayClickSound ();
			// The Play scene load is delayed half a second through Invoke, while Settings and
			// Store load at once.
			Invoke("PlayBtnAction",0.5f);

			if(gameConfigs.mee){
				PlusButtonsAPIExample.mee.HideButtons();
			}
		}
		if(ClickedBtn == "Ach")
		{
			SoundController.Static.PlayClickSound ();
			GSConfig.ShowAchievements();
		}
		if(ClickedBtn == "Ldb")
		{
			SoundController.Static.PlayClickSound ();	
			GSConfig.ShowLeaderBoard();
		}
        if(ClickedBtn == "MoreGames")
		{
			Application.OpenURL("market://search?q=pub:Sample Studio");
			SoundController.Static.PlayClickSound ();
		}

		if(ClickedBtn == "Settings")
		{
			SoundController.Static.PlayClickSound ();
			Application.LoadLevel("Settings");
			PlusButtonsAPIExample.mee.HideButtons();
		}
		if(ClickedBtn == "Store")
		{
			SoundController.Static.PlayClickSound ();
			Application.LoadLevel("Store");
			PlusButtonsAPIExample.mee.HideButtons();
		}
	}

	void PlayBtnAction()
	{
		Application.LoadLevel ("CharSel");
	 
	}

	void SettingsBtnAction()
	{
		Application.LoadLevel("Settings");
	}

	void StoreBtnAction()
	{
		Application.LoadLevel("Store");
	}

}
