/*
 * Chooses the combo the Animator plays when Attack runs: ComboAttack_ID 9 while the static
 * WeaponStatus is true; otherwise the right weapon is dropped and, once per raised Canchange, a
 * random combo is picked. Both flags are static, so every instance shares them, and Start resets
 * them and sets combo 1.
 */
using UnityEngine;
using Invector.vMelee;

public class ChangeAttacks : MonoBehaviour {
    public GameObject hitbox1;
    public GameObject hitbox2;
    public static bool Canchange;
    public static bool WeaponStatus;
    public Animator anim;
    vMeleeWeapon m1;
    vMeleeWeapon m2;

    public GameObject Player;
    // Use this for initialization
    void Start () {
        m1 = hitbox1.GetComponent<vMeleeWeapon>();
        m2 = hitbox2.GetComponent<vMeleeWeapon>();
        Canchange = false;
        anim.SetInteger("ComboAttack_ID", 1);
        WeaponStatus = false;
    }

    public void AttackWepons() {
    }
    // Update is called once per frame
    void Update () {
		
	}

    public void Attack()
    {
        

        if (WeaponStatus)
        {
            anim.SetInteger("ComboAttack_ID", 9);
        }
        else {
            Player.GetComponent<vMeleeManager>().DropRightWeapon();
            if (Canchange)
            {
                Canchange = false;
                if (WeaponStatus)
                {
                    anim.SetInteger("ComboAttack_ID", 9);
                }
                else
                {
                    // Integer Range(0, 2) yields only 0 or 1.
                    int ID = Random.Range(0, 2);
                    anim.SetInteger("ComboAttack_ID", ID);
                }

            }
        }
    }
}
