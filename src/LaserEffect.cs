/*
 * Fires a continuous laser ray along this object's forward axis every frame while both the
 * instance flag shootNow and the static, class-wide shootAble are set. shootingNow and
 * SetLaserFireable raise those flags, and DisableEffects and DisableLaser lower them. Each Shoot
 * draws the line to the hit point or to full range, and on an Enemy-tagged hit it sends the damage
 * object through TakeLaserDamage. The audio starts once per burst, gated by trigerOnce, which
 * DisableEffects re-arms.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserEffect : MonoBehaviour
{
    public LaserDamage damage;
    public int damagePerShot = 20;
    public float range = 1000f;
    /// <summary>
    /// Static, so one call to SetLaserFireable or DisableLaser affects every LaserEffect at once.
    /// </summary>
    public static bool shootAble;

    float timer;
    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    ParticleSystem gunParticles;
    LineRenderer gunLine;
    AudioSource gunAudio;
    Light gunLight;
    private Collider hit;
    public bool shootNow;
    bool trigerOnce;
    void Awake()
    {
        // The raycast only considers colliders on the Shootable layer and passes through anything
        // else.
        shootableMask = LayerMask.GetMask("Shootable");
        gunLine = GetComponent<LineRenderer>();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
        shootNow = false;
        trigerOnce = true;

    }

    

    void Update()
    {
        
        timer += Time.deltaTime;
        if (shootNow && shootAble)
        {

           
            Shoot();
        }
      
        

    }
    public void shootingNow()
    {
        shootNow = true;
    }
    public void DisableEffects()
    {
        shootNow = false;
        gunLine.enabled = false;
        gunLight.enabled = false;
        gunAudio.Stop();
        trigerOnce = true;
    }


    public void Shoot()
    {
        timer = 0f;
        if (trigerOnce) {
            trigerOnce = false;
            gunAudio.Play(); }
        gunLight.enabled = true;
        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            if (shootHit.collider.tag == "Enemy")
            {
                Debug.Log(shootHit.collider.tag + "is hitted by laser");
                damage.sender = transform;
                damage.hitPosition = shootHit.point;
                shootHit.collider.transform.SendMessage("TakeLaserDamage", damage, SendMessageOptions.DontRequireReceiver);

            }
            gunLine.SetPosition(1, shootHit.point);
        }
        else
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
        

    }

    public void SetLaserFireable()
    {
        shootAble = true;
        
    }

    public void DisableLaser()
    {
        shootAble = false;
       
    }
}
