/*
 * Handles two button names: "VideoBtn" plays the rewarded ad and calls
 * PlayerController.Instance.SaveMe once it finishes, while "Close" loads the LevelFail scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SaveMe : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void ButtonActions(string ClickedBtn )
	{
		if (ClickedBtn == "VideoBtn") {
			
			Debug.Log ("WatchVideo");
			if (Advertisement.IsReady ("rewardedVideo")) {
				ShowOptions options = new ShowOptions ();
				options.resultCallback = (result) => 
				{
					Debug.Log ("UnityAdsss="+result.ToString ());

					// Only a completed view triggers SaveMe; a skipped or failed ad does nothing.
					if (result.ToString () == "Finished") {
						PlayerController.Instance.SaveMe ();
					}

				};
				Advertisement.Show ("rewardedVideo", options);
			} else if (gameConfigs.mee) {
				gameConfigs.mee.jarToast ("Video is getting ready, please wait");
			}
		}
		if (ClickedBtn == "Close") {
			
			Debug.Log ("Close");
			Application.LoadLevel ("LevelFail");
		}
	}

}
