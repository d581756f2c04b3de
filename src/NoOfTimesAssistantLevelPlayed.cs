/*
 * Sets up an assistant or boss level. It hides the buttons and map, creates zeroed play counters
 * in PlayerPrefs for four levels, and sets the enemy's StaminaOfTheEnemy from the count for the
 * loaded scene. Update pauses the game with Time.timeScale 0 and shows the continue button the
 * first time the player comes within 2.5 units; pressing Continue resumes time, shows the buttons
 * and map and hides the first camera and the button.
 */
using UnityEngine;

public class NoOfTimesAssistantLevelPlayed : MonoBehaviour {
	public GameObject Asistant;
	public GameObject[] ButtonsObj;
	public GameObject Mapobj;
	public GameObject PlayerObj;
	public float Distance;
	public bool TempBool;
	public GameObject FirstCam;
	public GameObject ContinueBtn;
	// Use this for initialization
	void Start () {

		// Update measures the distance to this object every frame, so the scene needs an object
		// named Player.
		PlayerObj = GameObject.Find("Player");
		for(int i = 0; i<ButtonsObj.Length;i++)
		{
			ButtonsObj[i].gameObject.SetActive(false);
		}
		Mapobj.gameObject.SetActive(false);
		TempBool = true;

		// Keys are only created when missing, so existing counts are kept; this class reads them
		// but never increments them.
		if(!PlayerPrefs.HasKey("NoOfTimeAssistant2LevelPlayed"))
		{
			PlayerPrefs.SetInt("NoOfTimeAssistant2LevelPlayed",0);

		}

		if(!PlayerPrefs.HasKey("NoOfTimeAssistant3LevelPlayed"))
		{
			PlayerPrefs.SetInt("NoOfTimeAssistant3LevelPlayed",0);
			
		}

		if(!PlayerPrefs.HasKey("NoOfTimeAssistant4LevelPlayed"))
		{
			PlayerPrefs.SetInt("NoOfTimeAssistant4LevelPlayed",0);
			
		}

		if(!PlayerPrefs.HasKey("NoOfTimeBossLevelPlayed"))
		{
			PlayerPrefs.SetInt("NoOfTimeBossLevelPlayed",0);
			
		}


		// Each assistant level uses 2 on a first play (count 0) and 0.5 on any later play.
		if(Application.loadedLevelName == "AssistantLevel2")
		{
			if(PlayerPrefs.GetInt("NoOfTimeAssistant2LevelPlayed") == 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 2;
			}
			if(PlayerPrefs.GetInt("NoOfTimeAssistant2LevelPlayed") > 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 0.5f;
			}
		}

		if(Application.loadedLevelName == "AssistantLevel3")
		{
			if(PlayerPrefs.GetInt("NoOfTimeAssistant3LevelPlayed") == 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 2;
			}
			if(PlayerPrefs.GetInt("NoOfTimeAssistant3LevelPlayed") > 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 0.5f;
			}
		}

		if(Application.loadedLevelName == "AssistantLevel4")
		{
			if(PlayerPrefs.GetInt("NoOfTimeAssistant4LevelPlayed") == 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 2;
			}
			if(PlayerPrefs.GetInt("NoOfTimeAssistant4LevelPlayed") > 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 0.5f;
			}
		}

		// The boss level steps down: count 0 gives 2, count 1 or 2 gives 1.5, and 3 or more gives
		// 0.5.
		if(Application.loadedLevelName == "BossLevel")
		{
			if(PlayerPrefs.GetInt("NoOfTimeBossLevelPlayed") == 0)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 2;
			}
			if(PlayerPrefs.GetInt("NoOfTimeBossLevelPlayed")  == 1)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 1.5f;
			}
			if(PlayerPrefs.GetInt("NoOfTimeBossLevelPlayed")  == 2)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 1.5f;
			}
			if(PlayerPrefs.GetInt("NoOfTimeBossLevelPlayed")  > 2)
			{
				Asistant.gameObject.GetComponent<EnemyController>().StaminaOfTheEnemy = 0.5f;
			}
		}



		Debug.Log(PlayerPrefs.GetInt("NoOfTimeAssistant2LevelPlayed"));


	}

	public void ButtonActions(string ClickedBtn)
	{
		// Only "Continue" is handled; any other string does nothing.
		if(ClickedBtn == "Continue")
		{
			Time.timeScale = 1;
			for(int i = 0; i<ButtonsObj.Length;i++)
			{
				ButtonsObj[i].gameObject.SetActive(true);
			}
			Mapobj.gameObject.SetActive(true);
			FirstCam.gameObject.SetActive(false);
			ContinueBtn.gameObject.SetActive(false);

		}
	}
	
	// Update is called once per frame
	void Update () 
	{
			Distance = Vector3.Distance(gameObject.transform.position,PlayerObj.gameObject.transform.position);
			// TempBool makes the pause happen once per scene load; with timeScale at 0 the game
			// stays frozen until Continue sets it back to 1.
			if(Distance < 2.5f  && TempBool)
			{
				ContinueBtn.gameObject.SetActive(true);
				Time.timeScale = 0;
				TempBool = false;
			}
	}		
		
}
