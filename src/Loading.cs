using UnityEngine;

/// <summary>
/// Loading scene: loads the level that the level select chose.
/// </summary>
public class Loading : MonoBehaviour {
	public static string LevelToLoad;
	void Start () {
		Application.LoadLevel(LevelToLoad);
	}
}
