using UnityEngine;

/// <summary>
/// An enemy's health, which NewGameMAnager watches, and its stamina, which
/// NoOfTimesAssistantLevelPlayed sets.
/// </summary>
public class EnemyController : MonoBehaviour {
	public float HealthOfTheEnemy;
	public float StaminaOfTheEnemy;
}
