/*
 * Fires a hit-scan shot on demand, limited to one every 0.4 seconds. A 40-unit ray is cast along
 * the object's forward axis, and an object tagged "enemy" loses 4 health on its EnemyScript.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

    public GameObject muzel;
   
    RaycastHit hit;


    float wait;
    /// <summary>
    /// Starts at zero, so the first shot is accepted only once Time.time reaches 0.4.
    /// </summary>
    float lasttime;
    void Start()
    {
        wait = 0.4f;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Called externally; calls made during the cooldown are ignored without effect.
    /// </summary>
    public void fire()
    {
        print("shoting");
        if (Time.time >= lasttime + wait)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Debug.DrawLine(transform.position, fwd, Color.red);
            if (Physics.Raycast(transform.position, fwd, out hit, 40))
            {
                print(hit.collider.name);
                if (hit.collider.tag == "enemy")
                {
                    hit.collider.gameObject.GetComponent<EnemyScript>().health -= 4;
                }
            }
            // The timestamp updates whether or not the ray hit anything, so a miss still starts
            // the cooldown.
            lasttime = Time.time;
            
        }
    }
}
