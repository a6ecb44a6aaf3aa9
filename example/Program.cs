// The start: builds level 1's scene in code, wired as the scene's inspector would, and plays its
// path on the stand-in engine's frame loop, delivering the player's touches as the engine would.
using System;
using UnityEngine;

// The GameObject constructor puts the object in the scene list. An object made with active false
// is still there, but Find, Raycast and the frame loop's Update skip it.
GameObject Make(string name, string tag = "Untagged", bool active = true, Vector3 at = default)
{
	GameObject g = new GameObject(name) { tag = tag };
	g.transform.position = at;
	g.SetActive(active);
	return g;
}

// AddComponent runs Awake at once, so GameManager.Instance is set before any other script is
// added.
GameManager gm = Make("GameManager").AddComponent<GameManager>();
Make("GameLogic").AddComponent<GameLogic>();
GameObject dotween = Make("[DOTween]");
Make("LockInApps").AddComponent<LockInApps>();
// Humanplayer starts inactive: the frame loop skips its scripts, Find misses it, and rays pass
// through its box until something activates it.
GameObject arrow = Make("arrow"), arrow1 = Make("arrow1", active: false), human = Make("Humanplayer", "Player", false);
// A 1 by 3 by 1 box centred on the object, so rays reach it from 1.5 below to 1.5 above its
// position.
human.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
GameObject p1 = Make("p1", "Player");
MobileEnemyScript car = p1.AddComponent<MobileEnemyScript>();
p1.AddComponent<RCCCarControllerV2>();
p1.AddComponent<Rigidbody>();
car.Humanplayer = human;
car.carcontrol = Make("carcontrol");
car.fightcontrol = Make("fightcontrol", active: false);
car.carcam = Make("carcam");
car.playercam = Make("playercam", active: false);
car.dilog = Make("dilog", active: false);
car.arrow1 = arrow1;
car.nexttarget = Make("nexttarget", active: false);
car.nexttarget.AddComponent<bl_MiniMapItem>().enabled = false;
GameObject mobileman = Make("mobileman", "mobileman");
MobileEnemyScript man = mobileman.AddComponent<MobileEnemyScript>();
mobileman.AddComponent<bl_MiniMapItem>();
man.arrow = arrow;
man.arrow1 = arrow1;
GameObject veteran = Make("Veteran").AddComponent<MobileEnemyScript>().gameObject;
// Ten units along z from the gun placed below, at the same height of 1.
GameObject enemy = Make("enemy", "enemy", at: new Vector3(2, 1, 10));
EnemyScript fighter = enemy.AddComponent<EnemyScript>();
enemy.AddComponent<BoxCollider>();
enemy.AddComponent<bl_MiniMapItem>();
fighter.player = human.transform;
Fire fire = Make("gun", at: new Vector3(2, 1, 0)).AddComponent<Fire>();
GameObject cop = Make("policeman", at: new Vector3(20, 0, 0)).AddComponent<PolicemanScript>().gameObject;
Make("wall", "wall", at: new Vector3(20, 1.3f, 1.2f)).AddComponent<BoxCollider>();
EnemyCardamage wreck = Make("enemycar").AddComponent<EnemyCardamage>();
// A bare Collider with no box, so rays never hit it. It serves only as the OnTriggerEnter
// argument, with its tag kick marking the blow.
Collider kick = Make("foot", "kick").AddComponent<Collider>();
Animator copAnimator = cop.AddComponent<Animator>(), manAnimator = mobileman.AddComponent<Animator>(), fighterAnimator = enemy.AddComponent<Animator>();

// The first step starts every enabled script on an active object and then gives it one Update.
// Timers that fall due run after all Updates.
EngineLoop.Step(0.5f);
Console.WriteLine($"first launch: isFirstTime {PlayerPrefsX.GetBool("isFirstTime", false)}, Fuelvalue {PlayerPrefs.GetFloat("Fuelvalue")}, Money {PlayerPrefs.GetFloat("Money")}");
Console.WriteLine($"policeman {copAnimator.state}s, meets the wall and turns to {cop.transform.eulerAngles.y} degrees");

GameObject collider1 = Make("collider1");
collider1.AddComponent<bl_MiniMapItem>();
// SendMessage calls OnTriggerEnter directly on each component of p1, with no physics involved.
p1.SendMessage("OnTriggerEnter", collider1.AddComponent<Collider>());
Console.WriteLine($"p1 reaches collider1: Humanplayer out at {human.transform.position}, fightcontrol {car.fightcontrol.activeSelf}, playercam {car.playercam.activeSelf}, car controller {p1.GetComponent<RCCCarControllerV2>().enabled}, next target {car.nexttarget.activeSelf}");

mobileman.SendMessage("OnTriggerEnter", kick);
// Two seconds of frames let timers started by the kick fall due before the lookup.
EngineLoop.Step(2);
Console.WriteLine($"kick: mobile man dead {gm.ismobileenemydead}, animator {manAnimator.state}, arrow1 {arrow1.activeSelf}, 2 s later found {GameObject.Find("mobileman") != null}");

// Each pass shoots and then lets half a second pass. The tests show that a shot 0.25 s after
// another takes no health, so these steps keep every shot counting.
while (!fighter.isdead)
{
	fire.fire();
	EngineLoop.Step(0.5f);
	Console.WriteLine($"shot: enemy health {fighter.health}, animator {fighterAnimator.state}, EnemydeadCount {gm.EnemydeadCount}");
}
EngineLoop.Step(3);
Console.WriteLine($"3 s later the enemy found {GameObject.Find("enemy") != null}, player health {gm.PlayerHealth}");

human.transform.position = cop.transform.position + cop.transform.TransformDirection(Vector3.forward) * 0.8f;
EngineLoop.Step(0.5f);
Console.WriteLine($"policeman meets the player: animator {copAnimator.state}, player health {gm.PlayerHealth}");
EngineLoop.Step(5);
Console.WriteLine($"5 s later: player health {gm.PlayerHealth}");

p1.SendMessage("OnCollisionEnter", new Collision { gameObject = veteran });
Console.WriteLine($"p1 meets Veteran: Veteran {veteran.activeSelf}, carcontrol {car.carcontrol.activeSelf}, carcam {car.carcam.activeSelf}, dilog {car.dilog.activeSelf}, minimap on {gm.minicamtarget.name}");

while (wreck.Enemycarhealth > 0) wreck.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = p1 });
// The tests show [DOTween] hidden once half a second of frames follows the wreck.
EngineLoop.Step(0.5f);
Console.WriteLine($"enemy car rammed to {wreck.Enemycarhealth}: [DOTween] {dotween.activeSelf}");
// Two more seconds of frames give timers started by the wreck time to fall due.
EngineLoop.Step(2);

// Each DS_ component makes a child renderer object; the printed type names show which renderer
// class its override attached.
Console.WriteLine($"decals add {Make("decals").AddComponent<DS_Decals>().AddDecalsMeshRenderer().GetType().Name} and {Make("skinned").AddComponent<DS_SkinnedDecals>().AddSkinnedDecalsMeshRenderer().GetType().Name}");

/// <summary>Stands in for the scene's level logic, to show the messages that reach it.</summary>
class GameLogic : MonoBehaviour
{
	/// <summary>
	/// Reached through SendMessage, which finds private methods too; the printed time shows when
	/// the message arrived.
	/// </summary>
	void OnLevelComplete(int value) => Console.WriteLine($"GameLogic gets OnLevelComplete at {Time.time} s");
}
