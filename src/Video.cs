/*
 * Shows a Unity Ads rewarded video and, when it finishes, adds 500 to the saved TotalScore.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Video : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void WatchVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = state => {
                Debug.Log("UnityAdsss=" + state);
                // Skipped or failed ads earn nothing.
                if (state.ToString()=="Finished"){
                    // An unset key reads as 0, so a first reward stores 500.
                    PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + 500);
                }
             } });

        }else if (gameConfigs.mee ){
       // Reached when no ad is ready and gameConfigs.mee is set.
       gameConfigs.mee.jarToast("Video is getting ready, please wait");

        }
    }



}
