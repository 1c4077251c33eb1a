/*
 * Collects each child of this object as a level button and hides every button's first child. Then,
 * for indices from the saved LevelComplete value minus one up to 8, it disables the button and
 * shows that first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlock : MonoBehaviour
{
    GameObject[] buttons;
    // Start is called before the first frame update
    void Start()
    {
        buttons = new GameObject[this.transform.childCount];
       
        for(int i = 0; i < this.transform.childCount; i++)
        {
            buttons[i] = this.transform.GetChild(i).gameObject;
        }
        foreach (GameObject lok in buttons)
        {
           lok.transform.GetChild(0).gameObject.SetActive(false);
            
        }
        int levelunlocked = PlayerPrefs.GetInt("LevelComplete");
        for (int i = levelunlocked-1; i <9; i++)
        {
            buttons[i].GetComponent<Button>().interactable = false;
            buttons[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
