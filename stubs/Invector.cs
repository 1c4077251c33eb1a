// Replacement for Invector's third-person controller, AI and melee add-ons: only the members the scripts call.
using UnityEngine;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float currentHealth, maxHealth;
    }

    public class v_AIMotor : vCharacter { }

    public class v_AIController : v_AIMotor
    {
        /// <summary>Set when a boss kill ends the wave.</summary>
        public static bool isWavecompleted;

        /// <summary>The message LaserEffect sends: at 0 health the AI is dead and this controller removed.</summary>
        public void TakeLaserDamage(LaserDamage damage)
        {
            currentHealth = Mathf.Clamp(currentHealth - damage.damageValue, 0, maxHealth);
            if (currentHealth == 0) Destroy(this);
        }
    }

    public class vThirdPersonMotor : vCharacter
    {
        /// <summary>The player's own time scale: 0 stops the player.</summary>
        public static float timeScale = 1;

        public void ShowText(string text) => Debug.Log(text);
    }
}

namespace Invector.vMelee
{
    public class vMeleeWeapon : MonoBehaviour { }

    public class vMeleeManager : MonoBehaviour
    {
        public vMeleeWeapon rightWeapon;

        public void DropRightWeapon() => rightWeapon = null;
    }
}
