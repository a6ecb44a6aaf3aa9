/*
 * Tracks the enemy car's health as collisions with the player and ends the level once it runs out.
 * Update keeps the car upright and, the first time health reaches zero, starts a delayed
 * level-complete message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EnemyCardamage : MonoBehaviour {
    /// <summary>
    /// Latches the death so the shutdown and coroutine run only once, even though health stays at
    /// or below zero on later frames.
    /// </summary>
    bool isdead;
	public  int Enemycarhealth=10;


	void Update () {
		// Forces the z rotation to zero every frame so the car cannot roll over.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y, 0);
		if (Enemycarhealth <= 0 && !isdead) {
            print("ooo");
            isdead = true;
            GameObject.Find("[DOTween]").SetActive(false);
            StartCoroutine(completeLevel());

		}
	}

    IEnumerator completeLevel()
    {
        // The two-second wait sits between the car's death and the level-complete message.
        yield return new WaitForSeconds(2);
        GameObject.Find("GameLogic").SendMessage("OnLevelComplete", 0, SendMessageOptions.DontRequireReceiver);
       
    }


	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "Player") {
			// Each collision costs one point, so the default of 10 ends the level on the tenth
			// player hit.
			Enemycarhealth -- ;
		}
	}



}
