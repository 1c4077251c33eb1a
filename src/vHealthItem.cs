#region Class Refrences

using UnityEngine;

#endregion

#region Class Code

/// <summary>
/// This script adds health to the player item has a tag= "Player"
/// </summary>
public class vHealthItem : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Added then clamped to max health, e.g. 80 + 30 with max 100 gives 100.
    /// </summary>
    [Tooltip("How much health will be recovery")]
    public float value;

    public AudioSource PowerUpSound;

    #endregion

    #region UnityEvents

    //This metod gets called when the player colides it with an item with tag= player
    private void OnTriggerEnter(Collider other)
    {
        //checks if its the player
        if (other.gameObject.tag.Equals("Player"))
        {
            // The sound plays on every player touch, even when health is full and the item stays.
            PowerUpSound.Play();
            //stores the vCaracther component
            var vChar = other.GetComponent<Invector.vCharacter>();
            //Calculates the health value plus the item health value
            float health = vChar.currentHealth + value;
            //checks if the chars health is below the maximun
            if (vChar.currentHealth < vChar.maxHealth)
            {
                //Gets the value between 0 and the max health
                vChar.currentHealth = Mathf.Clamp(health, 0, vChar.maxHealth);
                //destroy the health item
                Destroy(this.gameObject);
            }
            else
            {

                // Health is full here, so the item is kept for later. DontRequireReceiver means no
                // error is raised if nothing on the player handles ShowText.
                other.SendMessage("ShowText", "Health is Full", SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    #endregion
}
#endregion
