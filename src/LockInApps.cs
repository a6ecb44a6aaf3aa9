/*
 * Writes default saved values the first time the game runs.
 */
using UnityEngine;



public class LockInApps : MonoBehaviour
{
   
    void Start()
    {
        
        // isFirstTime defaults to false when absent, so this block runs only while the key is
        // missing or false and then sets it, making later launches skip it.
        if (!PlayerPrefsX.GetBool("isFirstTime", false))
        {
            PlayerPrefsX.SetBool("isFirstTime", true);

            PlayerPrefsX.SetBool("cts_unlock_remove_ads", false);              
            PlayerPrefs.SetInt("rating_dialog", 0);
            PlayerPrefs.SetInt("trackcounter", 1);
            PlayerPrefs.SetString("THIRD_TYR", "False");
            PlayerPrefs.SetString("FOTH_TYRE", "False");
            // Starting fuel is 250 and money 0.
            PlayerPrefs.SetFloat("Fuelvalue", 250);
            PlayerPrefs.SetFloat("Money", 0);
  

        }

    }

   
}
