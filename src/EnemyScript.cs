/*
 * Drives a melee/shooting enemy that stays passive until damaged, then chases the player and
 * drains the player's health on a timer until it dies. Damage arrives from kick/punch triggers
 * here and from Fire reducing health directly, and Update reacts to the resulting health value.
 * The attack flag makes sure only one damage coroutine is ever started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour {

    Animator ani;
    public Transform player;
    /// <summary>
    /// isshoot and attack1 record which animation is playing, so each is started once when the
    /// range band changes rather than restarted every frame.
    /// </summary>
    public bool isdead, attack, isshoot,attack1;
    public int health=10;
    // Use this for initialization
    void Start () {
        // Resetting health to 10 matters because the check below treats any value under 10 as
        // having been hit.
        health = 10;
        ani = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (attack && !isdead)
        {
            // Beyond 3 units the enemy faces the player and shoots; within 3 it switches to the
            // melee animation.
            if (Vector3.Distance(transform.position, player.position) > 3)
            {
                transform.LookAt(player);

                if (!isshoot)
                {
                    attack1 = false;
                    isshoot = true;
                    ani.Play("shoot");
                }
            }
            else
            {
                if (!attack1)
                {
                    attack1 = true;
                    isshoot = false;
                    ani.Play("attack");
                }
            }
        }

        // Catches damage that did not come through OnTriggerEnter, such as a 4-point shot from
        // Fire taking health from 10 to 6, and starts the attack.
        if (health<10 && health>0)
        {
            transform.LookAt(player);
            if (!attack)
            {
                attack = true;
                StartCoroutine(playerDamage());
            }
        }
        if (health <= 0 && !isdead)
        {
            isdead = true;
            // Guarded by isdead, so each enemy adds exactly one to the dead count.
            GameManager.Instance.EnemydeadCount++;
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            ani.Play("death");
            // The 3-second delay leaves time for the death animation before the object is removed.
            Destroy(this.gameObject,3);
        }
    }

    /// <summary>
    /// Removes 5 player health every 3 seconds, rescheduling itself until the enemy dies; the first
    /// hit lands 3 seconds after the attack starts.
    /// </summary>
    IEnumerator playerDamage()
    {
        yield return new WaitForSeconds(3);
        if (!isdead)
        {
            GameManager.Instance.PlayerHealth -= 5;
            StartCoroutine(playerDamage());
        }
       
    }

    void OnTriggerEnter(Collider other)
    {
        print(other.tag);
        if (other.tag.Equals("kick") || other.tag.Equals("punch"))
        {
            if (!isdead)
            {
                // A kick or punch costs one point, so ten melee hits kill a full-health enemy,
                // while three shots from Fire (10, 6, 2, -2) do the same.
                health--;
                if (!attack)
                {
                    transform.LookAt(player);
                    attack = true;
                    StartCoroutine(playerDamage());
                    ani.Play("attack");
                }
            }
        }
    }
}
