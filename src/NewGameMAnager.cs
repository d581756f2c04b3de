/*
 * Counts enemy deaths in a level and drives each enemy's health bar. The IsLevel flag set on the
 * object picks how many enemies fight in sequence: one for level 1, two for level 2 and three for
 * level 3. Killing one enemy hides its bar and activates the next enemy and its bar.
 * TotalEnemiesDead both feeds the on-screen count and selects which bar Update refreshes. After
 * the last enemy dies, CallLevelComplete loads the LevelComplete scene 2.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewGameMAnager : MonoBehaviour {
	public bool IsLevel1;
	public bool IsLevel2;
	public bool IsLevel3;
	public bool IsLevel4;
	public bool IsLevel5;
	public bool IsLevel6;
	public bool IsLevel7;
	public bool IsLevel8;
	public bool IsLevel9;
	public bool IsLevel10;
	public bool IsLevel11;
	public bool IsLevel12;
	public bool IsLevel13;
	public bool IsLevel14;
	public bool IsLevel15;
	/// <summary>
	/// Parallel arrays in fight order: AllEnemyHealths[i] holds the bar Image for AllEnemies[i].
	/// </summary>
	public GameObject[] AllEnemies;
	public GameObject[] AllEnemyHealths;
	public int TotalEnemiesDead;
	public int TotalTarget;
	/// <summary>
	/// One-shot guards, one per enemy position. They make sure a dead enemy is counted and handled
	/// once, even though Update sees its health at or below zero on every later frame.
	/// </summary>
	public bool TempBool1;
	public bool TempBool2;
	public bool TempBool3;
	public bool TempBool4;
	/// <summary>
	/// Health of the current enemy when it became active, used as the denominator for its bar's
	/// fill.
	/// </summary>
	public float TempHealth;
	public Text NoofPeopleDeadText;
	public GameObject PauseOBj;
	
	
	
	void Start () {
		TotalEnemiesDead = 0;
		TempBool1 = true;
		TempBool2 = true;
		TempBool3 = true;
		TempBool4 = true;
		// Requires AllEnemies[0] to have an EnemyController with nonzero health, since this value
		// is later divided by.
		TempHealth = AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy;
	}
	void Update () {
		NoofPeopleDeadText.text = TotalEnemiesDead.ToString();
		
		if(IsLevel1){
			
			// Unity's bool conversion is false when the component is missing or destroyed, so the
			// death check is then skipped.
			if(AllEnemies[0].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool1){
				TotalEnemiesDead+=1;
				AllEnemyHealths[0].gameObject.SetActive(false);
				Invoke("CallLevelComplete", 2.5f);
				TempBool1 =false;
						}
					}
			
			}
			// Fill is health / TempHealth, scaled by 100 and back by 0.01. For example, 50 of 200
			// health gives 25, which becomes a fillAmount of 0.25.
			if((TotalEnemiesDead == 0) && AllEnemyHealths[0].gameObject){
				float EnemyHealthpers = (AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				AllEnemyHealths[0].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
		}
		if(IsLevel2){
			
			if(AllEnemies[0].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool1){
						TotalEnemiesDead+=1;
						AllEnemyHealths[0].gameObject.SetActive(false);
						// Activates the next enemy and its bar, then records that enemy's health
						// so its bar starts full.
						AllEnemies[1].gameObject.SetActive(true);
						AllEnemyHealths[1].gameObject.SetActive(true);
						TempHealth = AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy;
						TempBool1 =false;
					}
				}
				
			}
			if(AllEnemies[1].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool2){
						TotalEnemiesDead+=1;
						AllEnemyHealths[1].gameObject.SetActive(false);
						Invoke("CallLevelComplete", 2.5f);
						TempBool2 =false;
					}
				}
				
			}
			if((TotalEnemiesDead == 0) && AllEnemyHealths[0].gameObject){
				float EnemyHealthpers = (AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				AllEnemyHealths[0].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
			// TotalEnemiesDead picks the bar to refresh, so only the active enemy's bar changes.
			if((TotalEnemiesDead == 1) && AllEnemyHealths[1].gameObject){
				float EnemyHealthpers = (AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				
				AllEnemyHealths[1].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
		}
		if(IsLevel3){
			
			if(AllEnemies[0].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool1){
						TotalEnemiesDead+=1;
						AllEnemyHealths[0].gameObject.SetActive(false);
						AllEnemies[1].gameObject.SetActive(true);
						AllEnemyHealths[1].gameObject.SetActive(true);
						TempHealth = AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy;
						TempBool1 =false;
					}
				}
				
			}
			if(AllEnemies[1].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool2){
						TotalEnemiesDead+=1;
						AllEnemyHealths[1].gameObject.SetActive(false);
						AllEnemies[2].gameObject.SetActive(true);
						AllEnemyHealths[2].gameObject.SetActive(true);
						TempHealth = AllEnemies[2].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy;
						TempBool2 =false;
					}
				}
				
			}
			if(AllEnemies[2].gameObject.GetComponent<EnemyController>()){
				if(AllEnemies[2].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy <= 0f){
					if(TempBool3){
						TotalEnemiesDead+=1;
						AllEnemyHealths[2].gameObject.SetActive(false);
						Invoke("CallLevelComplete", 2.5f);
						TempBool3 =false;
					}
				}
				
			}
			if((TotalEnemiesDead == 0) && AllEnemyHealths[0].gameObject){
				float EnemyHealthpers = (AllEnemies[0].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				AllEnemyHealths[0].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
			if((TotalEnemiesDead == 1) && AllEnemyHealths[1].gameObject){
				float EnemyHealthpers = (AllEnemies[1].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				
				AllEnemyHealths[1].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
			if((TotalEnemiesDead == 2) && AllEnemyHealths[2].gameObject){
				float EnemyHealthpers = (AllEnemies[2].gameObject.GetComponent<EnemyController>().HealthOfTheEnemy / TempHealth) * 100;
				
				AllEnemyHealths[2].gameObject.GetComponent<Image>().fillAmount = (EnemyHealthpers*0.01f);
			}
		}
	}
	void CallLevelComplete(){
		Application.LoadLevel("LevelComplete");
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Pause shows PauseOBj and sets Time.timeScale to 0. This stops scaled time, freezing
	/// deltaTime-based motion and pending Invoke calls until timeScale is raised again.
	/// </summary>
	public void ButtonActions(string ClickedBtn){
		if(ClickedBtn == "Pause"){
			PauseOBj.gameObject.SetActive(true);
			Time.timeScale = 0;
		}
	}
}
