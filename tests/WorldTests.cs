/*
 * Drives gameplay scripts: the laser, target lock-on, attack switching, health pick-ups, hostages
 * and civilians on splines, visibility and rigidbody checks, the audience animation and a
 * coroutine. Each test builds minimal objects, feeds trigger and visibility messages through
 * SendMessage, runs frames, and checks transforms, animator parameters, health, sound counts and
 * the debug log. The helpers Laser, Target, Spline and HealthItem build the shared set-ups, and
 * Laser stores its beam in a field for later checks.
 */
using System.Linq;
using Invector;
using Invector.vMelee;
using SWS;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// The laser's LineRenderer, kept so tests can read the beam's end point after Laser returns.
    /// </summary>
    LineRenderer beam;

    /// <summary>
    /// Puts the beam, its sound, its light and the laser on one object at the origin, with 30
    /// damage per hit. It runs a frame so the laser starts, then makes it fireable and starts
    /// shooting; the beam points along +z.
    /// </summary>
    LaserEffect Laser()
    {
        beam = Add<LineRenderer>();
        beam.gameObject.AddComponent<AudioSource>();
        beam.gameObject.AddComponent<Light>();
        var laser = beam.gameObject.AddComponent<LaserEffect>();
        laser.damage = new LaserDamage { damageValue = 30 };
        Engine.Frame(0.1f);
        laser.SetLaserFireable();
        laser.shootingNow();
        return laser;
    }

    /// <summary>
    /// Puts a target on the z axis on the Shootable layer with 100 of 100 health. Its tag decides
    /// whether the laser harms it.
    /// </summary>
    static v_AIController Target(float z, string tag)
    {
        var target = new GameObject { tag = tag, layer = LayerMask.NameToLayer("Shootable") };
        target.transform.position = new Vector3(0, 0, z);
        target.AddComponent<Collider>();
        var ai = target.AddComponent<v_AIController>();
        ai.currentHealth = ai.maxHealth = 100;
        return ai;
    }

    /// <summary>
    /// Builds a spline from the origin to end and starts it moving.
    /// </summary>
    static splineMove Spline(Vector3 end)
    {
        var spline = Add<splineMove>();
        spline.waypoints = new[] { Vector3.zero, end };
        spline.StartMove();
        return spline;
    }

    [Fact]
    public void TheLaserHitsTheFirstShootableEnemyUntilItDies()
    {
        // The plain collider at z 5 is not on the Shootable layer, and the beam passes it. The
        // enemy at z 10 stops the beam at 9.5, half a unit before its position.
        Add<Collider>().transform.position = new Vector3(0, 0, 5);
        var enemy = Target(10, "Enemy");
        var laser = Laser();
        var sound = laser.GetComponent<AudioSource>();
        Engine.Frame(0.1f);
        Assert.True(beam.enabled && laser.GetComponent<Light>().enabled);
        Assert.Equal(new Vector3(0, 0, 9.5f), beam.GetPosition(1));
        // One hit costs 30 health, so 100 becomes 70. Within 0.3 s further hits remove the
        // controller, yet the sound has started only once.
        Assert.Equal(70, enemy.currentHealth);
        Assert.Same(laser.transform, laser.damage.sender);
        Assert.Equal(new Vector3(0, 0, 9.5f), laser.damage.hitPosition);
        Engine.Run(0.3f);
        Assert.Null(enemy.gameObject.GetComponent<v_AIController>());
        Assert.Equal(1, sound.timesPlayed);

        // DisableEffects turns off the beam, light and sound, and shooting again plays the sound a
        // second time. DisableLaser called right after shootingNow keeps the beam off on the next
        // frame.
        laser.DisableEffects();
        Assert.False(beam.enabled || laser.GetComponent<Light>().enabled || sound.isPlaying);
        laser.shootingNow();
        Engine.Frame(0.1f);
        Assert.Equal(2, sound.timesPlayed);
        laser.DisableEffects();
        laser.shootingNow();
        laser.DisableLaser();
        Engine.Frame(0.1f);
        Assert.False(beam.enabled);
    }

    [Fact]
    public void WithNothingAheadTheBeamRunsToFullRange()
    {
        // With nothing shootable ahead, the beam ends at its full range of 1000 on z.
        Laser();
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(0, 0, 1000), beam.GetPosition(1));
    }

    [Fact]
    public void AShootableHitThatIsNoEnemyStopsTheBeamUnharmed()
    {
        // An untagged target on the Shootable layer at z 4 stops the beam at 3.5 but keeps all 100
        // health.
        var crate = Target(4, "Untagged");
        Laser();
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(0, 0, 3.5f), beam.GetPosition(1));
        Assert.Equal(100, crate.currentHealth);
    }

    [Fact]
    public void LockOnFacesTheNearestEnemyOnTheHorizontalPlane()
    {
        var lockOn = Add<LockOn_Target>();
        lockOn.LockOnDistance = 20;
        lockOn.ToggleTargetLock();
        var far = Add<v_AIMotor>();
        far.transform.position = new Vector3(10, 3, 0);
        var near = Add<v_AIMotor>();
        near.transform.position = new Vector3(0, 0, 5);
        // Two colliders under far and near's own collider each send a trigger entry. Targets holds
        // each motor's transform once, in order of entry, and the first entry becomes target.
        var parts = new[] { Add<Collider>(), Add<Collider>(), near.gameObject.AddComponent<Collider>() };
        parts[0].transform.parent = parts[1].transform.parent = far.transform;
        foreach (var part in parts) lockOn.SendMessage("OnTriggerEnter", part);
        Assert.Equal(new[] { far.transform, near.transform }, lockOn.Targets);
        Assert.Same(far.transform, lockOn.target);

        // The first frame faces the current target, far, with (10, 3, 0) flattened to (1, 0, 0).
        // The next frame faces near, since near is 5 away and far is about 10.4.
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(1, 0, 0), lockOn.transform.forward);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(0, 0, 1), lockOn.transform.forward);
        // With the lock toggled off, the facing stays put while near moves. Toggling it back on
        // turns to near's new place at (−5, 0, 0).
        lockOn.ToggleTargetLock();
        near.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(0, 0, 1), lockOn.transform.forward);
        lockOn.ToggleTargetLock();
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(-1, 0, 0), lockOn.transform.forward);
        // A destroyed target and then an inactive one drop out of Targets within 0.3 s, and while
        // far remains the lock falls back to it.
        Object.Destroy(near.gameObject);
        Engine.Run(0.3f);
        Assert.Equal(new[] { far.transform }, lockOn.Targets);
        Assert.Equal(new Vector3(1, 0, 0), lockOn.transform.forward);
        far.gameObject.SetActive(false);
        Engine.Run(0.3f);
        Assert.Empty(lockOn.Targets);
    }

    [Fact]
    public void LockOnLeavesTheTurningToTheInput()
    {
        var lockOn = Add<LockOn_Target>();
        lockOn.LockOnDistance = 20;
        var enemy = Add<v_AIMotor>();
        enemy.transform.position = new Vector3(5, 0, 0);
        lockOn.SendMessage("OnTriggerEnter", enemy.gameObject.AddComponent<Collider>());
        // The lock is never toggled on here. An enemy in range with Mouse X at 0.5 still leaves
        // forward at +z after 0.3 s.
        CrossPlatformInputManager.SetAxis("Mouse X", 0.5f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(0, 0, 1), lockOn.transform.forward);
    }

    [Fact]
    public void AttacksFollowTheWeaponStatus()
    {
        var attacks = Add<ChangeAttacks>();
        attacks.hitbox1 = Add<vMeleeWeapon>().gameObject;
        attacks.hitbox2 = Add<vMeleeWeapon>().gameObject;
        attacks.anim = Add<Animator>();
        var melee = Add<vMeleeManager>();
        melee.rightWeapon = attacks.hitbox1.GetComponent<vMeleeWeapon>();
        attacks.Player = melee.gameObject;
        // After the first frame ComboAttack_ID is 1. With WeaponStatus true, Attack sets it to 9
        // and keeps the right weapon. With false, Attack clears rightWeapon and leaves the id.
        // Canchange makes Attack pick an id of 0 or 1 and clear the flag.
        Engine.Frame(0.1f);
        Assert.Equal(1, attacks.anim.GetInteger("ComboAttack_ID"));

        ChangeAttacks.WeaponStatus = true;
        attacks.Attack();
        Assert.Equal(9, attacks.anim.GetInteger("ComboAttack_ID"));
        Assert.NotNull(melee.rightWeapon);
        ChangeAttacks.WeaponStatus = false;
        attacks.Attack();
        Assert.Null(melee.rightWeapon);
        Assert.Equal(9, attacks.anim.GetInteger("ComboAttack_ID"));
        ChangeAttacks.Canchange = true;
        attacks.Attack();
        Assert.False(ChangeAttacks.Canchange);
        Assert.InRange(attacks.anim.GetInteger("ComboAttack_ID"), 0, 1);
    }

    /// <summary>
    /// Builds a Player-tagged player at the given health out of 100, and a pick-up worth 30 with
    /// its own sound.
    /// </summary>
    static (vHealthItem item, vThirdPersonMotor player) HealthItem(float health)
    {
        var player = Player().gameObject.AddComponent<vThirdPersonMotor>();
        player.currentHealth = health;
        player.maxHealth = 100;
        var item = Add<vHealthItem>();
        item.value = 30;
        item.PowerUpSound = item.gameObject.AddComponent<AudioSource>();
        return (item, player);
    }

    [Fact]
    public void APickUpHealsThePlayerUpToMaxHealth()
    {
        // A collider without the Player tag is ignored. The player at 80 gains 30 but stops at
        // 100, and the item is destroyed after playing its sound once.
        var (item, player) = HealthItem(80);
        item.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.Equal(0, item.PowerUpSound.timesPlayed);
        item.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(100, player.currentHealth);
        Assert.False(item);
        Assert.Equal(1, item.PowerUpSound.timesPlayed);
    }

    [Fact]
    public void APickUpAtFullHealthStaysAndTellsThePlayer()
    {
        // At full health the item stays, logs Health is Full, and still plays its sound once.
        var (item, player) = HealthItem(100);
        item.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(item);
        Assert.Contains("Health is Full", Debug.log);
        Assert.Equal(1, item.PowerUpSound.timesPlayed);
    }

    [Fact]
    public void FreedHostagesRunAlongTheirSplinesAndLeave()
    {
        var free = Add<FreeHostages>();
        var hostages = new splineMove[3];
        for (int i = 0; i < 3; i++)
        {
            hostages[i] = Add<splineMove>();
            hostages[i].gameObject.AddComponent<Animator>();
            hostages[i].waypoints = new[] { Vector3.zero, Vector3.one };
        }
        (free.h1obj, free.h2obj, free.h3obj) = (hostages[0].gameObject, hostages[1].gameObject, hostages[2].gameObject);
        // Each hostage's spline calls its stop method at waypoint 1, the end of its two-point
        // path.
        hostages[0].events[1] = free.StopHostage1OnSplineEnd;
        hostages[1].events[1] = free.StopHostage2OnSplineEnd;
        hostages[2].events[1] = free.StopHostage3OnSplineEnd;
        var animators = hostages.Select(h => h.GetComponent<Animator>()).ToArray();
        Engine.Frame(0.1f);
        // A Player entry sets the countdown to 250 and turns on Run for all three. The hostages
        // are still stopped at 0.3 s and moving by 0.7 s. After one more second each splineMove is
        // gone and Run is off. A second entry leaves the countdown at 10.
        free.SendMessage("OnTriggerEnter", Player());
        Assert.Equal(250, LevelFailManager.currenttime);
        Assert.All(animators, anim => Assert.True(anim.GetBool("Run")));
        Engine.Run(0.3f);
        Assert.All(hostages, h => Assert.False(h.isMoving));
        Engine.Run(0.4f);
        Assert.All(hostages, h => Assert.True(h.isMoving));
        Engine.Run(1);
        Assert.All(hostages, h => Assert.False(h));
        Assert.All(animators, anim => Assert.False(anim.GetBool("Run")));
        LevelFailManager.currenttime = 10;
        free.SendMessage("OnTriggerEnter", Player());
        Assert.Equal(10, LevelFailManager.currenttime);
    }

    [Fact]
    public void CiviliansIdleForThreeSecondsThenWalkOn()
    {
        var spline = Spline(new Vector3(0, 0, 100));
        var civilian = spline.gameObject.AddComponent<CiviliansStateChanger>();
        civilian.anim = spline.gameObject.AddComponent<Animator>();
        Engine.Frame(0.1f);
        // ChangeState sets idle and halts the spline. Between 2.8 s and 3.2 s later, idle is
        // cleared and the spline moves again.
        civilian.ChangeState();
        Assert.True(civilian.anim.GetBool("idle"));
        Engine.Run(2.8f);
        Assert.False(spline.isMoving);
        Engine.Run(0.4f);
        Assert.False(civilian.anim.GetBool("idle"));
        Assert.True(spline.isMoving);
    }

    [Fact]
    public void RemoveSplinePausesForThePlayerOnceUntilThePlayerLeaves()
    {
        var spline = Spline(new Vector3(0, 0, 100));
        var remove = spline.gameObject.AddComponent<RemoveSpline>();
        Engine.Frame(0.1f);
        // The first Player entry pauses the spline. After a manual Resume, entering again before
        // leaving does nothing. Once the player has left, the next entry pauses it again, and
        // leaving resumes it.
        remove.SendMessage("OnTriggerEnter", Player());
        Assert.False(spline.isMoving);
        spline.Resume();
        remove.SendMessage("OnTriggerEnter", Player());
        Assert.True(spline.isMoving);
        remove.SendMessage("OnTriggerExit", Player());
        remove.SendMessage("OnTriggerEnter", Player());
        Assert.False(spline.isMoving);
        remove.SendMessage("OnTriggerExit", Player());
        Assert.True(spline.isMoving);
    }

    [Fact]
    public void TheAudienceDrawsAnAnimationUntilIdle()
    {
        var anim = Add<Animator>();
        anim.gameObject.AddComponent<AudienceAnimChange>();
        // Over 40 frames anim_id stays in 0 to 3 and takes more than one value. Once the idle
        // state plays, a hand-set 7 is left alone for 0.3 s.
        var drawn = Enumerable.Range(0, 40).Select(_ => { Engine.Frame(0.1f); return anim.GetInteger("anim_id"); }).ToList();
        Assert.All(drawn, id => Assert.InRange(id, 0, 3));
        Assert.True(drawn.Distinct().Count() > 1);
        anim.Play("idle");
        anim.SetInteger("anim_id", 7);
        Engine.Run(0.3f);
        Assert.Equal(7, anim.GetInteger("anim_id"));
    }

    [Fact]
    public void TheParentMeshShowsOnlyWhileVisible()
    {
        var mesh = Add<MeshRenderer>();
        var check = Add<CameraRenderCheck>();
        check.gameObject.AddComponent<CarMeshRenderer>();
        check.transform.parent = mesh.transform;
        // The parent's mesh is switched off at start, then follows OnBecameVisible and
        // OnBecameInvisible on the following frame.
        Engine.Frame(0.1f);
        Assert.False(mesh.enabled);
        check.SendMessage("OnBecameVisible");
        Engine.Frame(0.1f);
        Assert.True(mesh.enabled);
        check.SendMessage("OnBecameInvisible");
        Engine.Frame(0.1f);
        Assert.False(mesh.enabled);
    }

    [Fact]
    public void APieceIsDestroyedOnceItsRootHasNoRigidbody()
    {
        var body = Add<Rigidbody>();
        var piece = Add<checkrigidbody>();
        piece.transform.parent = body.transform;
        Engine.Run(0.3f);
        Assert.True(piece);
        // The piece survives while its parent holds a Rigidbody and is destroyed one frame after
        // that Rigidbody is removed.
        Object.Destroy(body);
        Engine.Frame(0.1f);
        Assert.False(piece);
    }

    [Fact]
    public void TheCoroutineWaitsFiveSecondsBeforeItsLastTwoLines()
    {
        Add<CoroutineTest>();
        // For 4.9 s only the Starting line is logged; by 5.2 s WaitAndPrint and Done have
        // followed. Later lines are compared by their first word only, because the rest of each
        // line varies with timing.
        Engine.Run(4.9f);
        Assert.Equal(new[] { "Starting 0" }, Debug.log);
        Engine.Run(0.3f);
        Assert.Equal(new[] { "Starting", "WaitAndPrint", "Done" }, Debug.log.Select(line => line.Split(' ')[0]));
    }
}
