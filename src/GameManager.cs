using UnityEngine;

/// <summary>
/// Holds what the level scripts share: dead enemies, the player's health, the mobile man's death
/// and the minimap camera's target. Awake makes this the one Instance.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public int EnemydeadCount;
	public int PlayerHealth = 100;
	public bool ismobileenemydead;
	public GameObject minicamtarget;

	void Awake () {
		Instance = this;
	}
}
