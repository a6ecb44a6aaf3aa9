/*
 * Runs a simple policeman: standing ones idle, others walk forward and turn away from obstacles. A
 * short forward ray detects the player, which stops walking and starts a repeating damage
 * coroutine. A single kick or punch kills him.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PolicemanScript : MonoBehaviour
{

   
    Animator ani;
    bool isdead;
    RaycastHit hit;
    Transform mytransform;
    bool iswalk,attack;


    // Use this for initialization
    void Start() {
        attack = false;
        mytransform = transform;
        ani = GetComponent<Animator>();
        // Objects tagged "stand" only idle; every other policeman walks.
        if (transform.tag == "stand")
        {
            
            ani.Play("idel");
        }
        else
        {
            iswalk = true;            
            ani.Play("walk");
        }


    }

    // Update is called once per frame
    void Update() {

        if (!isdead)
        {


                Vector3 fwd = mytransform.TransformDirection(Vector3.forward);

            // Casts 1 unit ahead from 1.3 units above the pivot.
            if (Physics.Raycast(mytransform.position + Vector3.up * 1.3f, fwd, out hit, 1))
            {
                print(hit.collider.tag);
                if (hit.collider.tag != "Player")
                {
                    print(hit.collider.tag);
                    // Random.Range with integers excludes the upper bound, so this yields 0 or 1,
                    // turning 90 degrees right or left with equal chance.
                    switch (Random.Range(0,2))
                    {
                        case 0:
                            mytransform.eulerAngles = new Vector3(mytransform.eulerAngles.x, mytransform.eulerAngles.y + 90, mytransform.eulerAngles.z);
                            break;


                        case 1:
                            mytransform.eulerAngles = new Vector3(mytransform.eulerAngles.x, mytransform.eulerAngles.y - 90, mytransform.eulerAngles.z);
                            break;


                    }

                    
                }
                else if(hit.collider.tag == "Player")
                {
                    print(attack);
                    // attack keeps the damage coroutine from being started again while the player
                    // stays in front.
                    if (!attack)
                    {
                        attack = true;                       
                        iswalk = false;
                        StartCoroutine(playerDamage());
                        ani.Play("attack");
                    }
                }
            }



            if (iswalk)
            {
                // The step is per frame, not scaled by frame time.
                transform.Translate(Vector3.forward * 0.0051f);
                    

            }

        }
    }


    /// <summary>
    /// Removes 5 player health at once and then every 5 seconds; clearing iswalk beforehand is what
    /// lets the loop run, and death ends it.
    /// </summary>
    IEnumerator playerDamage()
    {
        if (!isdead && !iswalk)
        {

            GameManager.Instance.PlayerHealth -= 5;
            yield return new WaitForSeconds(5);
            StartCoroutine(playerDamage());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        print(other.tag);
        if (other.tag.Equals("kick") || other.tag.Equals("punch"))
        {
            // Setting isdead stops Update's movement and the damage loop; the 3-second delay
            // leaves time for the death animation.
            isdead = true;
            Destroy(this.gameObject,3);
            ani.Play("death");

        }
    }


}
