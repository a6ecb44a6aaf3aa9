/*
 * Holds the mission logic for several scene objects, choosing its behaviour by the object's tag or
 * name. The "mobileman"-tagged enemy dies from a kick or punch, and unnamed bystanders show a
 * short dialog when hit. The cars "p1" and "p2" swap the player between driving and on-foot
 * fighting. "Veteran" reacts to level-specific triggers and bombs. GameManager and Preferences
 * carry the shared state, so the mobile man's death must set ismobileenemydead before p1 can pick
 * up Veteran on level 1.
 */
using UnityEngine;

public class MobileEnemyScript : MonoBehaviour {


	public GameObject Humanplayer;

	/// <summary>
	/// Assigned only for the mobileman-tagged object, which is the only branch that plays its
	/// animations.
	/// </summary>
	Animator ani;

	public GameObject dilog1;
	public GameObject carcontrol;
	public GameObject fightcontrol;

	public GameObject dilog;
	public GameObject carcam;
	public GameObject playercam;



	public GameObject arrow;
	public GameObject arrow1;
	public GameObject nexttarget;
	public GameObject enemycar;

	public GameObject bombbtn;
	public GameObject fire;
	/// <summary>
	/// The bomb most recently reached by Veteran, kept until bombbtn1 consumes it.
	/// </summary>
	GameObject bomb;

	/// <summary>
	/// Makes sure the blast timer is started only for the first bomb.
	/// </summary>
	bool isfirst;

	// Use this for initialization
	void Start () {

		if (gameObject.tag == "mobileman") {
			ani = GetComponent<Animator> ();
		}

	}

	// Update is called once per frame
	void Update () {

	}


	void OnTriggerEnter(Collider other)
	{
		if (gameObject.tag == "mobileman") {
			print(other.tag);

			if (other.tag.Equals ("kick") || other.tag.Equals ("punch")) {
				// This flag is what later allows p1 to collect Veteran on level 1.
				GameManager.Instance.ismobileenemydead = true;
				GetComponent<bl_MiniMapItem>().DestroyItem(true);
				Destroy (gameObject, 2);
				// Swaps the guidance arrows: the first arrow is hidden and the second switched on.
				arrow.SetActive (false);
				arrow1.SetActive (true);
				ani.Play ("death");
			}
		}


		// Every object not among the named mission objects acts as a bystander, showing dilog1 for
		// 2 seconds when kicked or punched.
		if (gameObject.name != "p1" && gameObject.name != "p2" && gameObject.name != "mobileman" && gameObject.name != "Veteran") {
			if (other.tag.Equals ("kick") || other.tag.Equals ("punch")) {
				if (dilog1 != null) {
					dilog1.SetActive (true);
				}
				Destroy (dilog1, 2);
			}
		}


		// Car p1 reaching collider1 switches play from driving to on foot; the collider is
		// disabled so the switch happens only once.
		if (gameObject.name == "p1" && other.gameObject.name == "collider1") {


			other.gameObject.SetActive (false);
			other.transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);
			Humanplayer.SetActive (true);
			// The player appears 2 units along world x from the car.
			Humanplayer.transform.position = gameObject.transform.position + new Vector3 (2, 0, 0);
			GameManager.Instance.minicamtarget = Humanplayer;

			fightcontrol.SetActive (true);
			carcontrol.SetActive (false);
			carcam.SetActive (false);
			playercam.SetActive (true);

			// The car's controller is disabled and its rigidbody made kinematic so it stays parked
			// while the player is on foot.
			gameObject.GetComponent<RCCCarControllerV2> ().enabled = false;
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			nexttarget.SetActive (true);
			nexttarget.GetComponent<bl_MiniMapItem> ().enabled = true;
		}

		// On level 2 the collider2 trigger activates the fire object and shows dilog1 for 4
		// seconds.
		if (gameObject.name == "Veteran" && Preferences.Instance.Level == 2 && other.gameObject.name == "collider2") {
			other.gameObject.SetActive (false);
			fire.SetActive (true);
			other.transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);

			if (dilog1 != null) {
				dilog1.SetActive (true);
			}
			Destroy (dilog1, 4);
		}

		// From level 4 on, each bomb Veteran reaches is made ready for planting through the bomb
		// button.
		if (gameObject.name == "Veteran" && Preferences.Instance.Level >= 4 && other.gameObject.tag == "bomb") {

			// The bomb's collider is disabled so this bomb cannot trigger the branch again.
			other.gameObject.GetComponent<BoxCollider> ().enabled = false;
			other.transform.FindChild("arrow").gameObject.SetActive (false);
			other.transform.FindChild ("arrow").GetComponent<bl_MiniMapItem> ().DestroyItem (true);
			bomb = other.gameObject;
			bombbtn.SetActive (true);
			if (!isfirst) {
				GameObject.Find("GameLogic").SendMessage ("startblasttime", 0, SendMessageOptions.DontRequireReceiver);
				isfirst = true;
			}

			if (dilog != null) {
				dilog.SetActive (true);
			}
			Destroy (dilog, 2);
		}



	}

	/// <summary>
	/// Bomb button handler: it reveals the stored bomb's mesh and counts it as one dead enemy, and
	/// it expects a bomb to have been stored by the trigger above first.
	/// </summary>
	public void bombbtn1()
	{
		bomb.GetComponent<MeshRenderer> ().enabled = true;
		// Cleared so each stored bomb is counted once.
		bomb = null;
		GameManager.Instance.EnemydeadCount ++;
		bombbtn.SetActive (false);
	}


	void OnCollisionEnter(Collision other)
	{
		// On level 1, Veteran is picked up and the car restored to driving only after the mobile man
		// is dead.
		if (gameObject.name == "p1" && Preferences.Instance.Level==1 && other.gameObject.name == "Veteran") {

			if (GameManager.Instance.ismobileenemydead) {
				// This reverses the switch made at collider1: Veteran is hidden, controls and
				// cameras return to the car, and the car becomes drivable again.
				other.gameObject.SetActive (false);
				arrow1.SetActive (false);
				carcontrol.SetActive (true);
				fightcontrol.SetActive (false);
				if (!dilog.activeSelf) {
					dilog.SetActive (true);
				}
				GameManager.Instance.minicamtarget = gameObject;
				gameObject.GetComponent<RCCCarControllerV2> ().enabled = true;
				gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				carcam.SetActive (true);
				playercam.SetActive (false);
			}
		}



		// On level 2, car p2 collecting Veteran needs no precondition and also starts the enemy
		// car's spline movement and its minimap marker, starting the chase.
		if (gameObject.name == "p2" && Preferences.Instance.Level==2 && other.gameObject.name == "Veteran") {

			other.gameObject.SetActive (false);
			arrow1.SetActive (false);
			carcontrol.SetActive (true);
			fightcontrol.SetActive (false);
			GameManager.Instance.minicamtarget = gameObject;
			gameObject.GetComponent<RCCCarControllerV2> ().enabled = true;
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			carcam.SetActive (true);
			playercam.SetActive (false);
			enemycar.GetComponent<SWS.splineMove> ().enabled = true;
			enemycar.GetComponent<bl_MiniMapItem> ().enabled = true;
		}



	}
}
