/*
 * Runs the game scripts through their level flows with xUnit. Before each test the scene is
 * emptied, PlayerPrefs cleared, time set to 0 and the level to 1, and a GameManager, a
 * message-counting Receiver named GameLogic and a kick collider are put in place. Helpers build
 * wired objects: a character with its controls, cameras and markers, boxed colliders with minimap
 * icons, an enemy with its player, a policeman, and a bomb with a child arrow. Tests move time
 * only through EngineLoop.Step and deliver contacts by SendMessage, then assert on flags, health,
 * animator state and what Find still sees. Parallel runs are turned off because the scene list,
 * time, PlayerPrefs and Preferences.Instance are static and shared by every test.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sits on the object named GameLogic so tests can count the OnLevelComplete and startblasttime
/// messages that reach it; the int argument is ignored.
/// </summary>
public class Receiver : MonoBehaviour
{
	public int completes, blasts;
	void OnLevelComplete(int value) => completes++;
	void startblasttime(int value) => blasts++;
}

/// <summary>The game's flows and the rules they rest on, through the scripts on the stand-in's frame loop.</summary>
public class GameTests
{
	GameManager gm;
	Receiver logic;
	Collider kick;

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one. The level is
	/// set back by hand because Preferences.Instance outlives a scene reset.
	/// </summary>
	public GameTests()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		Preferences.Instance.Level = 1;
		// Added first so its Awake has set GameManager.Instance before any script under test is
		// created.
		gm = Make("GameManager").AddComponent<GameManager>();
		logic = Make("GameLogic").AddComponent<Receiver>();
		// A plain Collider with no box, so no ray hits it. Tests pass it as the OnTriggerEnter
		// argument, and its tag kick marks a blow.
		kick = Make("foot", "kick").AddComponent<Collider>();
	}

	static GameObject Make(string name, string tag = "Untagged", bool active = true, float z = 0)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(0, 0, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>A MobileEnemyScript wired to objects of its own, driving or on foot.</summary>
	static MobileEnemyScript Mobile(string name, string tag = "Untagged", bool driving = true)
	{
		GameObject g = Make(name, tag);
		// driving sets the start state: when driving, the car controller is on, the Rigidbody is
		// not kinematic, and the car controls and camera are shown; on foot it is the reverse.
		// Every call makes its own helper objects under the same names, so with two characters
		// Find returns only the first active match.
		g.AddComponent<RCCCarControllerV2>().enabled = driving;
		g.AddComponent<Rigidbody>().isKinematic = !driving;
		g.AddComponent<Animator>();
		g.AddComponent<bl_MiniMapItem>();
		MobileEnemyScript s = g.AddComponent<MobileEnemyScript>();
		s.Humanplayer = Make("Humanplayer", active: false);
		s.dilog1 = Make("dilog1", active: false);
		s.dilog = Make("dilog", active: false);
		s.carcontrol = Make("carcontrol", active: driving);
		s.fightcontrol = Make("fightcontrol", active: !driving);
		s.carcam = Make("carcam", active: driving);
		s.playercam = Make("playercam", active: !driving);
		s.arrow = Make("arrow");
		s.arrow1 = Make("arrow1");
		s.nexttarget = Make("nexttarget", active: false);
		// The next-target icon, fire, bomb button, and the enemy car's mover and icon all start
		// off or hidden, so tests can see the scripts turn them on.
		s.nexttarget.AddComponent<bl_MiniMapItem>().enabled = false;
		s.bombbtn = Make("bombbtn", active: false);
		s.fire = Make("fire", active: false);
		s.enemycar = Make("enemycar");
		s.enemycar.AddComponent<SWS.splineMove>().enabled = false;
		s.enemycar.AddComponent<bl_MiniMapItem>().enabled = false;
		return s;
	}

	/// <summary>
	/// A unit box on an active object, so Physics.Raycast can hit it, plus a minimap icon for the
	/// scripts that remove one.
	/// </summary>
	static Collider Place(string name, string tag = "Untagged", float z = 0)
	{
		GameObject g = Make(name, tag, z: z);
		g.AddComponent<bl_MiniMapItem>();
		return g.AddComponent<BoxCollider>();
	}

	static EnemyScript Enemy(float playerZ)
	{
		// The enemy stands at z 10 and its player at playerZ on the same line. One half-second
		// step runs Start and a first Update before the test acts.
		Collider c = Place("enemy", "enemy", 10);
		c.gameObject.AddComponent<Animator>();
		EnemyScript e = c.gameObject.AddComponent<EnemyScript>();
		e.player = Make("player", z: playerZ).transform;
		EngineLoop.Step(0.5f);
		return e;
	}

	static PolicemanScript Policeman(string tag)
	{
		// The tag sets the policeman's behaviour: the tests show that stand idles in place while
		// walker walks and turns.
		PolicemanScript cop = Make("policeman", tag).AddComponent<PolicemanScript>();
		cop.gameObject.AddComponent<Animator>();
		return cop;
	}

	static Collider Bomb()
	{
		Collider bomb = Place("bomb", "bomb");
		bomb.gameObject.AddComponent<MeshRenderer>().enabled = false;
		// The bomb's renderer starts hidden. Its arrow is linked as a child through parent and is
		// found again with FindChild.
		Place("arrow").transform.parent = bomb.transform;
		return bomb;
	}

	/// <summary>
	/// The first Step runs LockInApps' Start, which writes the defaults. Fallbacks such as 9 prove
	/// that each key was written, not left absent. EngineLoop.Reset empties the scene but keeps
	/// PlayerPrefs, so a second launch finds Money at 500 and leaves it there.
	/// </summary>
	[Fact]
	public void FirstLaunchWritesDefaultsAndLaterLaunchesKeepThem()
	{
		Make("LockInApps").AddComponent<LockInApps>();
		EngineLoop.Step(0.5f);
		Assert.True(PlayerPrefsX.GetBool("isFirstTime", false));
		Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads", true));
		Assert.Equal((0, 1, "False", "False", 250f, 0f), (PlayerPrefs.GetInt("rating_dialog", 9), PlayerPrefs.GetInt("trackcounter"), PlayerPrefs.GetString("THIRD_TYR"), PlayerPrefs.GetString("FOTH_TYRE"), PlayerPrefs.GetFloat("Fuelvalue"), PlayerPrefs.GetFloat("Money", 9)));
		PlayerPrefs.SetFloat("Money", 500);
		EngineLoop.Reset();
		Make("LockInApps").AddComponent<LockInApps>();
		EngineLoop.Step(0.5f);
		Assert.Equal(500, PlayerPrefs.GetFloat("Money"));
	}

	/// <summary>
	/// Two shots 0.25 s apart together take 4, so only one counts. A third shot 0.5 s after the
	/// first takes 4 more, down to 2. A shot at an enemy 41 units off, or at one no longer tagged
	/// enemy, leaves health at 2.
	/// </summary>
	[Fact]
	public void GunShotTakesFourFromAnEnemyOncePerFourTenthsWithinFortyUnits()
	{
		EnemyScript enemy = Enemy(0);
		Fire gun = Make("gun").AddComponent<Fire>();
		EngineLoop.Step(0.5f);
		gun.fire();
		EngineLoop.Step(0.25f);
		gun.fire();
		Assert.Equal(6, enemy.health);
		EngineLoop.Step(0.25f);
		gun.fire();
		Assert.Equal(2, enemy.health);
		// Forty-one units from the gun at the origin, past the forty-unit range.
		enemy.transform.position = new Vector3(0, 0, 41);
		EngineLoop.Step(0.5f);
		gun.fire();
		enemy.transform.position = new Vector3(0, 0, 10);
		// Back in range but untagged, so the shot is ignored: enemies are told apart by their tag.
		enemy.gameObject.tag = "Untagged";
		EngineLoop.Step(0.5f);
		gun.fire();
		Assert.Equal(2, enemy.health);
	}

	/// <summary>
	/// The player starts 2 units from the enemy. One kick takes 1 of its 10 health, and with the
	/// player near, the enemy attacks. With the player moved 20 units behind it, LookAt gives a yaw
	/// of atan2(0, -20) = 180 and the enemy shoots, costing the player 5 within 2 s. Nine more
	/// kicks bring its health to 0: one death is counted and its icon removed. A further kick
	/// changes nothing.
	/// </summary>
	[Fact]
	public void HurtEnemyMeleesNearShootsFarHurtsThePlayerAndDiesOnce()
	{
		EnemyScript enemy = Enemy(8);
		Animator animator = enemy.GetComponent<Animator>();
		enemy.gameObject.SendMessage("OnTriggerEnter", kick);
		EngineLoop.Step(0.5f);
		Assert.Equal((9, "attack"), (enemy.health, animator.state));
		enemy.player.position = new Vector3(0, 0, -10);
		EngineLoop.Step(0.5f);
		Assert.Equal(("shoot", 180f), (animator.state, enemy.transform.eulerAngles.y));
		EngineLoop.Step(2);
		Assert.Equal(95, gm.PlayerHealth);
		for (int i = 0; i < 9; i++) enemy.gameObject.SendMessage("OnTriggerEnter", kick);
		EngineLoop.Step(0.5f);
		Assert.Equal((1, "death"), (gm.EnemydeadCount, animator.state));
		Assert.Null(enemy.GetComponent<bl_MiniMapItem>());
		enemy.gameObject.SendMessage("OnTriggerEnter", kick);
		EngineLoop.Step(2.5f);
		Assert.Equal((0, 1, 95), (enemy.health, gm.EnemydeadCount, gm.PlayerHealth));
		EngineLoop.Step(0.5f);
		Assert.Null(GameObject.Find("enemy"));
	}

	/// <summary>
	/// The player's box sits at z 1.2 and 1.3 up, like the walls elsewhere. The walker stays at z
	/// 0, attacks, and costs 5 health in its first second and 5 more over the next five. A kick
	/// kills it, and it is gone within 2.5 s.
	/// </summary>
	[Fact]
	public void PolicemanStopsAtThePlayerHurtsThemAndDiesToAKick()
	{
		PolicemanScript cop = Policeman("walker");
		Place("player", "Player", 1.2f).transform.position += Vector3.up * 1.3f;
		EngineLoop.Step(0.5f);
		EngineLoop.Step(0.5f);
		Assert.Equal((0f, 95, "attack"), (cop.transform.position.z, gm.PlayerHealth, cop.GetComponent<Animator>().state));
		EngineLoop.Step(5);
		Assert.Equal(90, gm.PlayerHealth);
		cop.gameObject.SendMessage("OnTriggerEnter", kick);
		EngineLoop.Step(0.5f);
		Assert.Equal("death", cop.GetComponent<Animator>().state);
		EngineLoop.Step(2.5f);
		Assert.Null(GameObject.Find("policeman"));
	}

	/// <summary>
	/// Walls 1.2 units away on all four sides and 1.3 up fence the walker in. stand, placed 5 units
	/// off, keeps idel and does not move. walker turns a right angle either way, hence the Abs, and
	/// ten seconds later its yaw is still a whole multiple of 90. Walls do no harm: player health
	/// stays 100.
	/// </summary>
	[Fact]
	public void PolicemanIdlesOnStandAndTurnsNinetyDegreesAtWalls()
	{
		PolicemanScript stand = Policeman("stand"), walker = Policeman("walker");
		stand.transform.position = new Vector3(5, 0, 0);
		foreach (Vector3 at in new[] { new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(1, 0, 0), new Vector3(-1, 0, 0) })
			Place("wall", "wall").transform.position = at * 1.2f + Vector3.up * 1.3f;
		EngineLoop.Step(0.5f);
		Assert.Equal(("idel", 0f, "walk", 90f, 100), (stand.GetComponent<Animator>().state, stand.transform.position.z, walker.GetComponent<Animator>().state, System.Math.Abs(walker.transform.eulerAngles.y), gm.PlayerHealth));
		for (int i = 0; i < 20; i++) EngineLoop.Step(0.5f);
		Assert.Equal(0, walker.transform.eulerAngles.y % 90);
	}

	/// <summary>
	/// The car is tilted 45 degrees on z and yawed 30. Ten hits from a Player-tagged object take
	/// its health to 0. Half a second later [DOTween] is hidden and the roll reset while the yaw
	/// stays. No completion is seen after 2 s of frames and exactly one by the end, so a hit after
	/// the wreck adds no second.
	/// </summary>
	[Fact]
	public void EnemyCarStaysUprightAndCompletesTheLevelOnceTwoSecondsAfterItsWreck()
	{
		GameObject dotween = Make("[DOTween]"), player = Make("p2", "Player");
		EnemyCardamage car = Make("enemycar").AddComponent<EnemyCardamage>();
		car.transform.localEulerAngles = new Vector3(0, 30, 45);
		for (int i = 0; i < 10; i++) car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		EngineLoop.Step(0.5f);
		Assert.Equal((0, false, 30f, 0f), (car.Enemycarhealth, dotween.activeSelf, car.transform.localEulerAngles.y, car.transform.localEulerAngles.z));
		EngineLoop.Step(1.5f);
		Assert.Equal(0, logic.completes);
		EngineLoop.Step(0.5f);
		car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		EngineLoop.Step(2.5f);
		Assert.Equal(1, logic.completes);
	}

	/// <summary>
	/// Kicking the object tagged mobileman sets the shared dead flag, hides arrow, keeps arrow1
	/// shown, plays death and removes its icon. Find no longer sees it 2 s after the kick.
	/// </summary>
	[Fact]
	public void KickedMobileManDiesAndSwapsTheArrow()
	{
		MobileEnemyScript man = Mobile("mobileman", "mobileman");
		EngineLoop.Step(0.5f);
		man.gameObject.SendMessage("OnTriggerEnter", kick);
		EngineLoop.Step(0.5f);
		Assert.Equal((true, false, true, "death"), (gm.ismobileenemydead, man.arrow.activeSelf, man.arrow1.activeSelf, man.GetComponent<Animator>().state));
		Assert.Null(man.GetComponent<bl_MiniMapItem>());
		EngineLoop.Step(1.5f);
		Assert.Null(GameObject.Find("mobileman"));
	}

	/// <summary>
	/// SendMessage acts at once, so dilog1 shows before any frame runs; after 2 s Find no longer
	/// sees it.
	/// </summary>
	[Fact]
	public void KickedCharacterShowsItsDialogForTwoSeconds()
	{
		MobileEnemyScript granny = Mobile("granny");
		granny.gameObject.SendMessage("OnTriggerEnter", kick);
		Assert.True(granny.dilog1.activeSelf);
		EngineLoop.Step(2);
		Assert.Null(GameObject.Find("dilog1"));
	}

	/// <summary>
	/// When p1 at (1, 0, 5) crosses collider1, Humanplayer is set at x 3, z 5 and the minimap
	/// follows it. Controls and cameras switch to foot, the car is frozen and the next target
	/// shown. Meeting Veteran changes nothing while the mobile man lives. After he is kicked, the
	/// same contact hides Veteran and arrow1, shows dilog, and hands controls, camera and minimap
	/// back to the freed car.
	/// </summary>
	[Fact]
	public void LevelOneFightsOnFootThenDrivesOnWithVeteranOnceTheMobileManIsDead()
	{
		MobileEnemyScript p1 = Mobile("p1"), man = Mobile("mobileman", "mobileman");
		GameObject veteran = Make("Veteran"), collider1 = Place("collider1").gameObject;
		p1.transform.position = new Vector3(1, 0, 5);
		EngineLoop.Step(0.5f);
		p1.gameObject.SendMessage("OnTriggerEnter", collider1.GetComponent<Collider>());
		Assert.Equal((3f, 5f, p1.Humanplayer), (p1.Humanplayer.transform.position.x, p1.Humanplayer.transform.position.z, gm.minicamtarget));
		Assert.Equal((false, false, true, false, true, false, true), (collider1.activeSelf, p1.carcontrol.activeSelf, p1.fightcontrol.activeSelf, p1.carcam.activeSelf, p1.playercam.activeSelf, p1.GetComponent<RCCCarControllerV2>().enabled, p1.GetComponent<Rigidbody>().isKinematic));
		Assert.True(p1.nexttarget.activeSelf && p1.nexttarget.GetComponent<bl_MiniMapItem>().enabled);
		p1.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = veteran });
		Assert.Equal((true, false, true), (veteran.activeSelf, p1.carcontrol.activeSelf, p1.fightcontrol.activeSelf));
		man.gameObject.SendMessage("OnTriggerEnter", kick);
		p1.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = veteran });
		Assert.Equal((false, false, true, false, true, true, false, p1.gameObject), (veteran.activeSelf, p1.arrow1.activeSelf, p1.carcontrol.activeSelf, p1.fightcontrol.activeSelf, p1.dilog.activeSelf, p1.carcam.activeSelf, p1.playercam.activeSelf, gm.minicamtarget));
		Assert.True(p1.GetComponent<RCCCarControllerV2>().enabled && !p1.GetComponent<Rigidbody>().isKinematic);
	}

	/// <summary>
	/// collider2 lights the fire only from level 2, also showing dilog1, which is still found 3.5 s
	/// later and gone by 4 s. When p2, on foot, meets Veteran, Veteran and arrow1 are hidden, p2 is
	/// put back in its car, and the enemy car starts moving with its icon on.
	/// </summary>
	[Fact]
	public void LevelTwoLightsTheFireThenSetsTheEnemyCarMoving()
	{
		MobileEnemyScript veteran = Mobile("Veteran"), p2 = Mobile("p2", driving: false);
		veteran.gameObject.SendMessage("OnTriggerEnter", Place("collider2"));
		Assert.False(veteran.fire.activeSelf);
		Preferences.Instance.Level = 2;
		veteran.gameObject.SendMessage("OnTriggerEnter", Place("collider2"));
		Assert.Equal((true, true), (veteran.fire.activeSelf, veteran.dilog1.activeSelf));
		EngineLoop.Step(3.5f);
		Assert.NotNull(GameObject.Find("dilog1"));
		EngineLoop.Step(0.5f);
		Assert.Null(GameObject.Find("dilog1"));
		p2.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = veteran.gameObject });
		Assert.Equal((false, false, true, false, true, false, p2.gameObject), (veteran.gameObject.activeSelf, p2.arrow1.activeSelf, p2.carcontrol.activeSelf, p2.fightcontrol.activeSelf, p2.carcam.activeSelf, p2.playercam.activeSelf, gm.minicamtarget));
		Assert.Equal((true, false, true, true), (p2.GetComponent<RCCCarControllerV2>().enabled, p2.GetComponent<Rigidbody>().isKinematic, p2.enemycar.GetComponent<SWS.splineMove>().enabled, p2.enemycar.GetComponent<bl_MiniMapItem>().enabled));
	}

	/// <summary>
	/// A bomb at level 3 is ignored. From level 4, a bomb disables its own collider, hides its
	/// arrow child and strips that arrow's icon, shows the bomb button and dilog, and sends one
	/// startblasttime. The button shows the bomb, counts one enemy dead and hides itself; dilog is
	/// gone 2 s later. Another bomb brings the button back without a second blast message.
	/// </summary>
	[Fact]
	public void BombsFromLevelFourArePlantedFromTheButtonAndTheFirstStartsTheBlastTimer()
	{
		Preferences.Instance.Level = 3;
		MobileEnemyScript veteran = Mobile("Veteran");
		veteran.gameObject.SendMessage("OnTriggerEnter", Bomb());
		Assert.False(veteran.bombbtn.activeSelf);
		Preferences.Instance.Level = 4;
		Collider bomb = Bomb();
		veteran.gameObject.SendMessage("OnTriggerEnter", bomb);
		EngineLoop.Step(0.5f);
		Assert.Equal((false, false, true, 1, true), (bomb.enabled, bomb.transform.FindChild("arrow").gameObject.activeSelf, veteran.bombbtn.activeSelf, logic.blasts, veteran.dilog.activeSelf));
		Assert.Null(bomb.transform.FindChild("arrow").GetComponent<bl_MiniMapItem>());
		veteran.bombbtn1();
		Assert.Equal((true, 1, false), (bomb.GetComponent<MeshRenderer>().enabled, gm.EnemydeadCount, veteran.bombbtn.activeSelf));
		EngineLoop.Step(1.5f);
		Assert.Null(GameObject.Find("dilog"));
		veteran.gameObject.SendMessage("OnTriggerEnter", Bomb());
		Assert.Equal((true, 1), (veteran.bombbtn.activeSelf, logic.blasts));
	}

	/// <summary>
	/// The DS_ subclasses override the virtual factory, so each Add call attaches the project's own
	/// renderer type on a child object parented to the decals object.
	/// </summary>
	[Fact]
	public void DecalsAttachTheProjectsOwnRenderers()
	{
		DS_Decals decals = Make("decals").AddComponent<DS_Decals>();
		Assert.IsType<DS_SkinnedDecalsMeshRenderer>(Make("skinned").AddComponent<DS_SkinnedDecals>().AddSkinnedDecalsMeshRenderer());
		Assert.Equal(decals.transform, Assert.IsType<DS_DecalsMeshRenderer>(decals.AddDecalsMeshRenderer()).transform.parent);
	}
}
