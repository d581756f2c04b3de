/*
 * Runs a five-character selection screen in which CountForCharsel (1 to 5) is the focused
 * character, moved by the Next and Prev buttons through ButtonActions. Every frame, Update calls
 * RotateChar to turn RotaingObj toward that character and highlight it by material. It then shows
 * either Select or Purchase, with a label chosen from the Player1Buyed to Player5Buyed keys.
 * Ownership flags and the coin total live in PlayerPrefs and are seeded in Start only when
 * missing, so coin purchases persist. Select saves the index as SelectedChar and loads the level
 * selection scene after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class NEwCharSel : MonoBehaviour {
	public GameObject RotaingObj;
	/// <summary>
	/// Current character, 1-based. ButtonActions keeps it between 1 and 5, and RotateChar and
	/// Update only react to values 1 through 5.
	/// </summary>
	public int CountForCharsel;
	public GameObject Player1Obj;
	public GameObject Player2Obj;
	public GameObject Player3Obj;
	public GameObject Player4Obj;
	public GameObject Player5Obj;
	/// <summary>
	/// Indexed by character number minus one, so both arrays need at least five entries. The
	/// focused character gets its OriginalMAt entry and the other four get their ShadedMAt entries.
	/// </summary>
	public Material[] OriginalMAt;
	public Material[]ShadedMAt;
	public Text TotalCoins;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	public GameObject SelectBtn;
	public GameObject Backbtn;
	public GameObject PurchaseBtn;
	public Text PlayerAvaiText;
	void Start () {
		// Starts on character 1 and calls RotateChar at once so buttons and materials are already
		// correct on the first frame.
		CountForCharsel = 1;
		RotateChar();
		// Keys are seeded only when absent, so an existing coin total is never reset.
		if(!PlayerPrefs.HasKey("TotalScore")){
			PlayerPrefs.SetInt("TotalScore", 0);
		}
		// ScaleFrom grows each button from zero scale to its current scale over 1.2 seconds with
		// an elastic ease.
		iTween.ScaleFrom(NextBtn.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(PrevBtn.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(SelectBtn.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleFrom(Backbtn.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1.2f, "easeType", iTween.EaseType.easeOutElastic));
		// Character 1 is owned by default and characters 2 to 5 start unowned. Update shows Select
		// for character 1 only when Player1Buyed is 1.
		if(!PlayerPrefs.HasKey("Player1Buyed")){
			PlayerPrefs.SetInt("Player1Buyed", 1);
		}
		if(!PlayerPrefs.HasKey("Player2Buyed")){
			PlayerPrefs.SetInt("Player2Buyed", 0);
		}
		if(!PlayerPrefs.HasKey("Player3Buyed")){
			PlayerPrefs.SetInt("Player3Buyed", 0);
		}
		if(!PlayerPrefs.HasKey("Player4Buyed")){
			PlayerPrefs.SetInt("Player4Buyed", 0);
		}
		if(!PlayerPrefs.HasKey("Player5Buyed")){
			PlayerPrefs.SetInt("Player5Buyed", 0);
		}
	}
	/// <summary>
	/// Starts a purchase for the SKU at index 5 of InAppPurchaseManager.allSkus; nothing here
	/// changes PlayerPrefs.
	/// </summary>
	public void BuyAllChars(){
		GoogleIAB.purchaseProduct((InAppPurchaseManager.allSkus)[5]);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("MenuNew");
		}
		// Refreshed every frame so a coin purchase shows its deduction at once.
		TotalCoins.text = PlayerPrefs.GetInt("TotalScore").ToString();
		// Called every frame because RotateTowards moves only one step per call, so the carousel
		// reaches its target angle over several frames.
		RotateChar();
		if(CountForCharsel == 1 && PlayerPrefs.GetInt("Player1Buyed")== 1){
			SelectBtn.gameObject.SetActive(true);
			PurchaseBtn.gameObject.SetActive(false);
			PlayerAvaiText.text = "Available";
		}
		// Owned characters show Select and "Available"; unowned ones show Purchase and the same
		// price that ButtonActions deducts for that index. The 1 and 0 checks are separate, so any
		// other stored value leaves the buttons as they were.
		if(CountForCharsel == 2){
			if(PlayerPrefs.GetInt("Player2Buyed") == 1){
				SelectBtn.gameObject.SetActive(true);
				PurchaseBtn.gameObject.SetActive(false);
				PlayerAvaiText.text = "Available";
			}
			if(PlayerPrefs.GetInt("Player2Buyed") == 0){
				SelectBtn.gameObject.SetActive(false);
				PurchaseBtn.gameObject.SetActive(true);
				PlayerAvaiText.text = "10,000";
			}
		}
		if(CountForCharsel == 3){
			if(PlayerPrefs.GetInt("Player3Buyed") == 1){
				SelectBtn.gameObject.SetActive(true);
				PurchaseBtn.gameObject.SetActive(false);
				PlayerAvaiText.text = "Available";
			}
			if(PlayerPrefs.GetInt("Player3Buyed") == 0){
				SelectBtn.gameObject.SetActive(false);
				PurchaseBtn.gameObject.SetActive(true);
				PlayerAvaiText.text = "20,000";
			}
		}
		if(CountForCharsel == 4){
			if(PlayerPrefs.GetInt("Player4Buyed") == 1){
				SelectBtn.gameObject.SetActive(true);
				PurchaseBtn.gameObject.SetActive(false);
				PlayerAvaiText.text = "Available";
			}
			if(PlayerPrefs.GetInt("Player4Buyed") == 0){
				SelectBtn.gameObject.SetActive(false);
				PurchaseBtn.gameObject.SetActive(true);
				PlayerAvaiText.text = "30,000";
			}
		}
		if(CountForCharsel == 5){
			if(PlayerPrefs.GetInt("Player5Buyed") == 1){
				SelectBtn.gameObject.SetActive(true);
				PurchaseBtn.gameObject.SetActive(false);
				PlayerAvaiText.text = "Available";
			}
			if(PlayerPrefs.GetInt("Player5Buyed") == 0){
				SelectBtn.gameObject.SetActive(false);
				PurchaseBtn.gameObject.SetActive(true);
				PlayerAvaiText.text = "40,000";
			}
		}
	}
	
	/// <summary>
	/// Sets Next/Prev visibility and then turns the carousel. At 1 Prev is hidden, at 5 Next is
	/// hidden, and 2 to 4 show both.
	/// </summary>
	void RotateChar(){
		
		
		if(CountForCharsel == 1){
			NextBtn.gameObject.SetActive(true);
			PrevBtn.gameObject.SetActive(false);
		}
		if(CountForCharsel > 1){
			PrevBtn.gameObject.SetActive(true);
		}
		if(CountForCharsel == 5){
			NextBtn.gameObject.SetActive(false);
			PrevBtn.gameObject.SetActive(true);
		}
		if(CountForCharsel < 5){
			NextBtn.gameObject.SetActive(true);
		}
		// Characters sit 72 degrees apart (360 / 5), so the target yaw is (CountForCharsel - 1) *
		// 72: 0, 72, 144, 216 or 288. RotateTowards turns at most Time.deltaTime * 100 degrees per
		// call, which is 100 degrees per second, so moving from character 1 to 2 takes about 0.72
		// seconds.
		if(CountForCharsel == 1){
			Quaternion TargetRotation = Quaternion.Euler(0, 0, 0);
			this.RotaingObj.transform.rotation = Quaternion.RotateTowards(this.RotaingObj.transform.rotation, TargetRotation, Time.deltaTime * 100f);
			Player1Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = OriginalMAt[0];
			Player2Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[1];
			Player3Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[2];
			Player4Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[3];
			Player5Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[4];
		}
		if(CountForCharsel == 2){
			Quaternion TargetRotation = Quaternion.Euler(0, 72, 0);
			this.RotaingObj.transform.rotation = Quaternion.RotateTowards(this.RotaingObj.transform.rotation, TargetRotation, Time.deltaTime * 100f);
			Player1Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[0];
			Player2Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = OriginalMAt[1];
			Player3Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[2];
			Player4Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[3];
			Player5Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[4];
		}
		if(CountForCharsel == 3){
			Quaternion TargetRotation = Quaternion.Euler(0, 144, 0);
			this.RotaingObj.transform.rotation = Quaternion.RotateTowards(this.RotaingObj.transform.rotation, TargetRotation, Time.deltaTime * 100f);
			Player1Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[0];
			Player2Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[1];
			Player3Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = OriginalMAt[2];
			Player4Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[3];
			Player5Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[4];
		}
		if(CountForCharsel == 4){
			Quaternion TargetRotation = Quaternion.Euler(0, 216, 0);
			this.RotaingObj.transform.rotation = Quaternion.RotateTowards(this.RotaingObj.transform.rotation, TargetRotation, Time.deltaTime * 100f);
			Player1Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[0];
			Player2Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[1];
			Player3Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[2];
			Player4Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = OriginalMAt[3];
			Player5Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[4];
		}
		if(CountForCharsel == 5){
			Quaternion TargetRotation = Quaternion.Euler(0, 288, 0);
			this.RotaingObj.transform.rotation = Quaternion.RotateTowards(this.RotaingObj.transform.rotation, TargetRotation, Time.deltaTime * 100f);
			Player1Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[0];
			Player2Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[1];
			Player3Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[2];
			Player4Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = ShadedMAt[3];
			Player5Obj.gameObject.GetComponent<SkinnedMeshRenderer>().material = OriginalMAt[4];
		}
	}
	void BackBtnAction(){
		Application.LoadLevel("MenuNew");
	}
	void SelectBtnAction(){
		Application.LoadLevel("LevelSelection");
	}
	/// <summary>
	/// Receives the name passed by the pressed button; unknown names do nothing.
	/// </summary>
	public void ButtonActions(string ClickedBtn){
		if(ClickedBtn == "Next"){
			SoundController.Static.CharAppear();
			// The clamp keeps the index in 1..5. The sound still plays when already at an end.
			if(CountForCharsel < 5){
				CountForCharsel = CountForCharsel + 1;
				
			}
		}
		if(ClickedBtn == "Prev"){
			SoundController.Static.CharDisppear();
			if(CountForCharsel > 1){
				CountForCharsel = CountForCharsel - 1;
				
			}
		}
		if(ClickedBtn == "Back"){
			// Invoke calls the method by name after 0.5 seconds, leaving time for the click sound.
			// Renaming BackBtnAction or SelectBtnAction breaks these calls without a compile
			// error.
			Invoke("BackBtnAction", 0.5f);
			SoundController.Static.PlayClickSound();
		}
		if(ClickedBtn == "Select"){
			Invoke("SelectBtnAction", 0.5f);
			// Saved before the delayed scene load. This branch does not check ownership; Update
			// hides Select for unowned characters.
			PlayerPrefs.SetInt("SelectedChar", CountForCharsel);
			SoundController.Static.PlayClickSound();
		}
		if(ClickedBtn == "Purchase"){
		SoundController.Static.PlayClickSound();
			Debug.Log("Buyy");
			// Prices rise 10,000 per index, from 10,000 for character 2 to 40,000 for character 5.
			// With 25,000 coins on character 3, 25,000 >= 20,000, so Player3Buyed becomes 1 and
			// TotalScore becomes 5,000. Without enough coins the Store scene loads instead. The
			// Buyed == 0 test keeps an owned character from being charged again.
			if(CountForCharsel == 2 && PlayerPrefs.GetInt("Player2Buyed") == 0){
				if(PlayerPrefs.GetInt("TotalScore") >= 10000){
					PlayerPrefs.SetInt("Player2Buyed", 1);
					PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore") - 10000));
				}
				else{
					Application.LoadLevel("Store");
				}
			}
			if(CountForCharsel == 3 && PlayerPrefs.GetInt("Player3Buyed") == 0){
				if(PlayerPrefs.GetInt("TotalScore") >= 20000){
					PlayerPrefs.SetInt("Player3Buyed", 1);
					PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore") - 20000));
				}
				else{
					Application.LoadLevel("Store");
				}
			}
			if(CountForCharsel == 4 && PlayerPrefs.GetInt("Player4Buyed") == 0){
				if(PlayerPrefs.GetInt("TotalScore") >= 30000){
					PlayerPrefs.SetInt("Player4Buyed", 1);
					PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore") - 30000));
				}
				else{
					Application.LoadLevel("Store");
				}
			}
			if(CountForCharsel == 5 && PlayerPrefs.GetInt("Player5Buyed") == 0){
				if(PlayerPrefs.GetInt("TotalScore") >= 40000){
					PlayerPrefs.SetInt("Player5Buyed", 1);
					PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore") - 40000));
				}
				else{
					Application.LoadLevel("Store");
				}
			}
		}
	}
}
