/*
 * Drives level completion, level failure, enemy counting, the countdown and the missile strike.
 * Each test builds the needed objects with the SceneTest helpers, sets PlayerPrefs and the shared
 * static flags itself, advances frames, and then checks PlayerPrefs, panel activity, sounds and
 * those statics. Complete and Fail build a manager with closed panels and run one frame so its
 * start-up happens before the test acts. Kill and Enemy raise the kill state that LevelComplete
 * and EnemyDestroyer react to. ShownAfterTheFade checks the end-of-level result that winning and
 * failing share.
 */
using Invector;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Kept from the latest Complete or Fail call so ShownAfterTheFade can check the muting: the
    /// source named ButtonSound must stay enabled and the one with the default name must not.
    /// </summary>
    AudioSource buttonSound, other;

    /// <summary>
    /// selectedIndex is written before the component is added, so the level is already stored when
    /// its first frame runs. Both panels start inactive so that their opening can be seen.
    /// </summary>
    LevelComplete Complete(int level)
    {
        PlayerPrefs.SetInt("selectedIndex", level);
        var complete = Add<LevelComplete>();
        complete.levelCompleteDialog = Inactive();
        complete.RateusPanel = Inactive();
        complete.LevelCompleteSound = Add<AudioSource>();
        buttonSound = Add<AudioSource>("ButtonSound");
        other = Add<AudioSource>();
        Engine.Frame(0.1f);
        return complete;
    }

    /// <summary>
    /// Same set-up as Complete but for LevelFailManager; timetext receives the countdown as text.
    /// </summary>
    LevelFailManager Fail(int level)
    {
        PlayerPrefs.SetInt("selectedIndex", level);
        var fail = Add<LevelFailManager>();
        fail.LFPanel = Inactive();
        fail.timetext = Add<Text>();
        fail.LevelFailSound = Add<AudioSource>();
        buttonSound = Add<AudioSource>("ButtonSound");
        other = Add<AudioSource>();
        Engine.Frame(0.1f);
        return fail;
    }

    /// <summary>
    /// Sets the kill count and raises enemeydead, then runs one frame so LevelComplete can compare
    /// the count with the level's target.
    /// </summary>
    static void Kill(int count)
    {
        LevelComplete.Enemeycount = count;
        LevelComplete.enemeydead = true;
        Engine.Frame(0.1f);
    }

    /// <summary>
    /// The destroyer sits on a child of the enemy. Tests mark the enemy dead by removing
    /// v_AIController from the parent, and the frame here lets the destroyer start while the
    /// controller is still present.
    /// </summary>
    static GameObject Enemy()
    {
        var enemy = new GameObject();
        enemy.AddComponent<v_AIController>();
        Add<EnemyDestroyer>().transform.parent = enemy.transform;
        Engine.Frame(0.1f);
        return enemy;
    }

    /// <summary>The panel shows 0.8 s on, the player stops and every sound is muted but the panel's and ButtonSound's.</summary>
    void ShownAfterTheFade(GameObject panel, AudioSource sound)
    {
        // 0.6 s falls before the 0.8 s delay and 0.9 s falls after it, which brackets the moment
        // the panel opens.
        Engine.Run(0.6f);
        Assert.False(panel.activeSelf);
        Engine.Run(0.3f);
        Assert.True(panel.activeSelf);
        Assert.Equal(0, vThirdPersonMotor.timeScale);
        Assert.False(other.enabled);
        Assert.True(buttonSound.enabled && sound.enabled && sound.isPlaying);
    }

    [Fact]
    public void AnEnemyWithoutItsControllerIsDestroyedAndCounted()
    {
        // Outside a boss fight a death adds one to the count, so 2 becomes 3, and the enemy object
        // is destroyed.
        SpawningPoints.isBossFight = false;
        LevelComplete.Enemeycount = 2;
        var enemy = Enemy();
        Assert.True(enemy);
        // Removing the controller component, not the object, is what triggers the destroyer one
        // frame later.
        Object.Destroy(enemy.GetComponent<v_AIController>());
        Engine.Frame(0.1f);
        Assert.False(enemy);
        Assert.Equal(3, LevelComplete.Enemeycount);
        Assert.True(LevelComplete.enemeydead);
    }

    [Fact]
    public void ABossKillEndsTheWave()
    {
        // In a boss fight the same death ends the wave instead. Both flags turn true, WaveCount
        // goes from 2 to 3, and the count drops to 0 rather than rising to 5.
        SpawningPoints.isBossFight = true;
        v_AIController.isWavecompleted = GameManager.trigerOnceComp = false;
        PlayerPrefs.SetInt("WaveCount", 2);
        LevelComplete.Enemeycount = 4;
        var enemy = Enemy();
        Object.Destroy(enemy.GetComponent<v_AIController>());
        Engine.Frame(0.1f);
        Assert.False(SpawningPoints.isBossFight);
        Assert.True(v_AIController.isWavecompleted && GameManager.trigerOnceComp);
        Assert.Equal(3, PlayerPrefs.GetInt("WaveCount"));
        Assert.Equal(0, LevelComplete.Enemeycount);
    }

    /// <summary>
    /// Each row gives the level, its kill target, the LevelComplete value expected after the win,
    /// and whether the rate-us panel opens. Level 10 expects 10 again, so the unlock does not go
    /// past it.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2, false)]
    [InlineData(2, 3, 3, false)]
    [InlineData(3, 4, 4, true)]
    [InlineData(4, 6, 5, false)]
    [InlineData(5, 5, 6, false)]
    [InlineData(6, 5, 7, true)]
    [InlineData(7, 6, 8, false)]
    [InlineData(8, 9, 9, true)]
    [InlineData(9, 5, 10, false)]
    [InlineData(10, 8, 10, true)]
    public void TheKillTargetCompletesTheLevelAndOneShortDoesNot(int level, int target, int next, bool rateUs)
    {
        PlayerPrefs.SetInt("LevelComplete", level);
        var complete = Complete(level);
        // One kill short of the target, a whole second passes with LevelComplete unchanged and the
        // dialog still closed.
        Kill(target - 1);
        Engine.Run(1);
        Assert.Equal(level, PlayerPrefs.GetInt("LevelComplete"));
        Assert.False(complete.levelCompleteDialog.activeSelf);

        // Reset to 1 so that the later check for 0 shows the win set it.
        vThirdPersonMotor.timeScale = 1;
        Kill(target);
        Assert.Equal(next, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(rateUs, complete.RateusPanel.activeSelf);
        // The camera fade has already started darkening in the same frame the target is met.
        Assert.True(iTween.cameraFade.alpha > 0);
        ShownAfterTheFade(complete.levelCompleteDialog, complete.LevelCompleteSound);
        // One more second shows that the win sound is not replayed on later frames.
        Engine.Run(1);
        Assert.Equal(1, complete.LevelCompleteSound.timesPlayed);
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheLaterLevelsUnlocked()
    {
        // Winning level 2 while 7 is stored leaves 7 in place, so replaying an earlier level does
        // not lower the unlocked level.
        PlayerPrefs.SetInt("LevelComplete", 7);
        Complete(2);
        Kill(3);
        Assert.Equal(7, PlayerPrefs.GetInt("LevelComplete"));
    }

    [Fact]
    public void TheRateUsPanelStaysClosedAndLinksToThisGame()
    {
        // Level 3 needs 4 kills and its win opens the rate-us panel. After closePanel, a full
        // second passes without it reopening.
        var complete = Complete(3);
        Kill(4);
        Assert.True(complete.RateusPanel.activeSelf);
        complete.closeRateUsPanel();
        Engine.Run(1);
        Assert.False(complete.RateusPanel.activeSelf);
        complete.RateUsLink();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.CALLATRO.city.hero.criminal.rescue&hl=en", Application.openedURLs[0]);
    }

    [Fact]
    public void TheCountdownRunsAndDeathFailsTheLevel()
    {
        // Fail's 0.1 s frame plus this 0.4 s frame make 0.5 s, so the countdown reads 100 − 0.5 =
        // 99.5. timetext shows the same value as its ToString form.
        var fail = Fail(1);
        Engine.Frame(0.4f);
        Assert.Equal(99.5f, LevelFailManager.currenttime, 3);
        Assert.Equal(LevelFailManager.currenttime.ToString(), fail.timetext.text);

        // Setting playerdead fails the level, and the manager clears the flag within the same
        // frame.
        LevelFailManager.playerdead = true;
        vThirdPersonMotor.timeScale = 1;
        Engine.Frame(0.1f);
        Assert.False(LevelFailManager.playerdead);
        ShownAfterTheFade(fail.LFPanel, fail.LevelFailSound);
    }

    [Fact]
    public void Level5FailsOnceWhenTheCompanionIsGone()
    {
        // Found by its CompanionAI tag; it is created before Fail so it already exists when the
        // manager starts.
        var companion = new GameObject { tag = "CompanionAI" };
        var fail = Fail(5);
        Engine.Run(1);
        Assert.False(fail.LFPanel.activeSelf);
        Object.Destroy(companion);
        // The panel is open within two seconds of the companion being destroyed, and the fail
        // sound has played only once across all those frames.
        Engine.Run(2);
        Assert.True(fail.LFPanel.activeSelf);
        Assert.Equal(1, fail.LevelFailSound.timesPlayed);
    }

    [Fact]
    public void TheMissileStrikesOnceWhenTheCountdownEndsAndFailsTheLevel()
    {
        // The path has eight waypoints from z 0 to z 70. Its event at point 5 calls nextpoint and
        // its event at point 7 calls blast.
        var fail = Fail(1);
        var missile = Add<MissileMove>();
        missile.MainCamera = new GameObject();
        missile.MissileCamera = Inactive();
        missile.MissileRevertedCamera = Inactive();
        missile.misileparticle = Inactive();
        missile.Bomb = new[] { Inactive(), Inactive() };
        missile.src = Add<AudioSource>();
        missile.BlastSound = new AudioClip();
        var path = Add<splineMove>();
        path.speed = 100;
        path.waypoints = new Vector3[8];
        for (int i = 0; i < 8; i++) path.waypoints[i] = new Vector3(0, 0, i * 10);
        missile.path = path.gameObject;
        path.events[5] = missile.nextpoint;
        path.events[7] = missile.blast;
        Engine.Frame(0.1f);
        // Pushing the countdown below zero launches the missile on the next frame: missile camera
        // and particles on, path moving, main camera off.
        LevelFailManager.currenttime = -1;
        Engine.Frame(0.01f);
        Assert.True(missile.MissileCamera.activeSelf && missile.misileparticle.activeSelf && path.isMoving);
        Assert.False(missile.MainCamera.activeSelf);
        // The main camera is switched back on by hand and is still on 0.2 s later, so the launch
        // does not keep turning it off.
        missile.MainCamera.SetActive(true);
        Engine.Run(0.2f, 0.01f);
        Assert.True(missile.MainCamera.activeSelf);

        Engine.Run(0.5f, 0.01f);
        Assert.True(missile.MissileRevertedCamera.activeSelf);
        Assert.False(missile.MissileCamera.activeSelf);
        Assert.Equal(new[] { missile.BlastSound }, missile.src.oneShots);
        Assert.True(missile.Bomb[0].activeSelf && missile.Bomb[1].activeSelf);
        // After the blast Lfstatus is false, and the fail panel opens somewhere between 1.5 s and
        // 2.1 s later.
        Assert.False(MissileMove.Lfstatus);
        Engine.Run(1.5f);
        Assert.False(fail.LFPanel.activeSelf);
        Engine.Run(0.6f);
        Assert.True(fail.LFPanel.activeSelf);
    }

    [Theory]
    [InlineData(5, 400)]
    [InlineData(7, 400)]
    [InlineData(3, 100)]
    public void ReachingTheDestinationResetsTheCountdownOnLevels5And7(int level, float time)
    {
        // Only a collider tagged Player counts, and only its first entry. On levels 5 and 7 it
        // sets the countdown to 400; on other levels, such as 3, the countdown stays at 100.
        PlayerPrefs.SetInt("selectedIndex", level);
        var destination = Add<destinationReached>();
        Engine.Frame(0.1f);
        LevelFailManager.currenttime = 100;
        destination.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.Equal(100, LevelFailManager.currenttime);
        destination.SendMessage("OnTriggerEnter", Player());
        Assert.Equal(time, LevelFailManager.currenttime);
        LevelFailManager.currenttime = 100;
        destination.SendMessage("OnTriggerEnter", Player());
        Assert.Equal(100, LevelFailManager.currenttime);
    }
}
