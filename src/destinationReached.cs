/*
 * On the first Player-tagged entry into this trigger, sets the shared fail timer to 400 on levels
 * 5 and 7; the trigger then stays spent, even on other levels.
 */
using UnityEngine;

public class destinationReached : MonoBehaviour
{
    bool trigerOnce;
    // Start is called before the first frame update
    void Start()
    {
        trigerOnce = true;
    }

   private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && trigerOnce)
        {
            if(PlayerPrefs.GetInt("selectedIndex") == 5)
            {
                LevelFailManager.currenttime = 400;
            }
            if (PlayerPrefs.GetInt("selectedIndex") == 7)
            {
                LevelFailManager.currenttime = 400;
            }
            trigerOnce = false;
        }
    }
}
