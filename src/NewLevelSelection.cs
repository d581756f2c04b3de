/*
 * Runs the level selection screen. Start opens the buttons for the first UnLockedLevels levels
 * stored in PlayerPrefs. ButtonActions maps each pressed level number to a scene name, saves it,
 * and loads the Loading scene after a short delay. Next and Prev switch between two pages of
 * buttons through CheckLocks.
 */
using UnityEngine;

public class NewLevelSelection : MonoBehaviour {
	public GameObject[] AllLevels;
	public GameObject[] LockedLevels;
	public GameObject UnLockPart1;
	public GameObject UnLockPart2;
	public GameObject LockPart1;
	public GameObject LockPart2;
	public GameObject NextBtn;
	public GameObject PreBtn;
	
	/// <summary>
	/// Current page, 1 or 2; CheckLocks acts only on these two values.
	/// </summary>
	public int CurrentCount;
	
	void Start () {
		// Defaults are seeded only when missing: level 1 is open and level 1 is the last one
		// clicked.
		if(!PlayerPrefs.HasKey("UnLockedLevels")){
			PlayerPrefs.SetInt("UnLockedLevels", 1);
		}
		if(!PlayerPrefs.HasKey("ClickedLevel")){
			PlayerPrefs.SetInt("ClickedLevel", 1);
		}
		// Shows the playable button and hides the locked overlay for the first N entries, so with
		// UnLockedLevels = 3, indices 0, 1 and 2 open. Both arrays need at least that many
		// entries.
		for(int i =0; i<PlayerPrefs.GetInt("UnLockedLevels");i++){
			AllLevels[i].gameObject.SetActive(true);
			LockedLevels[i].gameObject.SetActive(false);
		}
		CurrentCount = 1;
		CheckLocks();
	}
	/// <summary>
	/// Starts a purchase for the SKU at index 6 of InAppPurchaseManager.allSkus; no levels are
	/// unlocked here.
	/// </summary>
	public void BuyAllLevels(){
		GoogleIAB.purchaseProduct((InAppPurchaseManager.allSkus)[6]);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void BackBtnAction(){
		Application.LoadLevel("CharSel");
	}
	void LoadnextLevel(){
		Application.LoadLevel("Loading");
	}
	public void ButtonActions(string ClickedBtn){
		if(ClickedBtn == "Back"){
			SoundController.Static.PlayClickSound();
			Invoke("BackBtnAction", 0.5f);
		}
		// Each level branch sets the static Loading.LevelToLoad to "Level" plus the number and
		// saves ClickedLevel. Both are set in the same call as Invoke, so they are in place before
		// LoadnextLevel runs 0.5 seconds later.
		if(ClickedBtn == "1"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level1";
			PlayerPrefs.SetInt("ClickedLevel", 1);
			
			Debug.Log("1");
		}
		if(ClickedBtn == "2"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level2";
			PlayerPrefs.SetInt("ClickedLevel", 2);
			Debug.Log("2");
		}
		if(ClickedBtn == "3"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level3";
			PlayerPrefs.SetInt("ClickedLevel", 3);
			Debug.Log("3");
		}
		if(ClickedBtn == "4"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level4";
			PlayerPrefs.SetInt("ClickedLevel", 4);
			Debug.Log("4");
		}
		if(ClickedBtn == "5"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level5";
			PlayerPrefs.SetInt("ClickedLevel", 5);
			Debug.Log("5");
		}
		if(ClickedBtn == "6"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level6";
			PlayerPrefs.SetInt("ClickedLevel", 6);
			Debug.Log("6");
		}
		if(ClickedBtn == "7"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level7";
			PlayerPrefs.SetInt("ClickedLevel", 7);
			Debug.Log("7");
		}
		if(ClickedBtn == "8"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level8";
			PlayerPrefs.SetInt("ClickedLevel", 8);
			Debug.Log("8");
		}
		if(ClickedBtn == "9"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level9";
			PlayerPrefs.SetInt("ClickedLevel", 9);
			Debug.Log("9");
		}
		if(ClickedBtn == "10"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level10";
			PlayerPrefs.SetInt("ClickedLevel", 10);
			Debug.Log("10");
		}
		if(ClickedBtn == "11"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level11";
			PlayerPrefs.SetInt("ClickedLevel", 11);
			Debug.Log("11");
		}
		if(ClickedBtn == "12"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level12";
			PlayerPrefs.SetInt("ClickedLevel", 12);
			Debug.Log("12");
		}
		if(ClickedBtn == "13"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level13";
			PlayerPrefs.SetInt("ClickedLevel", 13);
			Debug.Log("13");
		}
		if(ClickedBtn == "14"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level14";
			PlayerPrefs.SetInt("ClickedLevel", 14);
			Debug.Log("14");
		}
		if(ClickedBtn == "15"){
			SoundController.Static.LevelSelBtn();
			Invoke("LoadnextLevel", 0.5f);
			Loading.LevelToLoad = "Level15";
			PlayerPrefs.SetInt("ClickedLevel", 15);
			Debug.Log("15");
		}
		// Pages are absolute, not stepped: Next always goes to page 2 and Prev always to page 1.
		if(ClickedBtn == "Next"){
			SoundController.Static.PlayClickSound();
			CurrentCount = 2;
			CheckLocks();
		}
		if(ClickedBtn == "Prev"){
			SoundController.Static.PlayClickSound();
			CurrentCount = 1;
			CheckLocks();
		}
	}
	/// <summary>
	/// Each page has an unlocked group and a locked group. The pair for the current page is shown
	/// and the other pair is hidden.
	/// </summary>
	void CheckLocks(){
		if(CurrentCount == 1){
			UnLockPart1.gameObject.SetActive(true);
			UnLockPart2.gameObject.SetActive(false);
			LockPart1.gameObject.SetActive(true);
			LockPart2.gameObject.SetActive(false);
		}
		if(CurrentCount == 2){
			UnLockPart1.gameObject.SetActive(false);
			UnLockPart2.gameObject.SetActive(true);
			LockPart1.gameObject.SetActive(false);
			LockPart2.gameObject.SetActive(true);
		}
	}
}
