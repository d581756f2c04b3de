using UnityEngine;

/// <summary>
/// The player: walks by the joystick's NewTouch.InputVector; SaveMe brings it back into play.
/// </summary>
public class PlayerController : MonoBehaviour {
	public static PlayerController Instance;
	public float HealthOfThePlayer;
	public float FullHealth;
	public float Speed;
	public GameObject SaveMeObj;
	void Awake () {
		Instance = this;
	}
	void Start () {
		FullHealth = HealthOfThePlayer;
	}
	void Update () {
		transform.position = transform.position + NewTouch.InputVector * Speed * Time.deltaTime;
	}
	/// <summary>
	/// Called by SaveMe after a finished rewarded video: health full again, the save-me panel
	/// hidden and time running.
	/// </summary>
	public void SaveMe () {
		HealthOfThePlayer = FullHealth;
		SaveMeObj.gameObject.SetActive(false);
		Time.timeScale = 1;
	}
}
