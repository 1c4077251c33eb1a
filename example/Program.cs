// Plays the engine's part for one short run: it builds the menu scene and then the gameplay scene in code,
// sets what their inspectors would set, runs frames and presses what a player would press. Every result it
// prints is computed by the game's scripts.
using System;
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void Main()
    {
        Engine.Reset();
        // With nothing stored, the menu's start stores level 1 as unlocked and selected, which is
        // what the first printout shows.
        PlayerPrefs.DeleteAll();

        Console.WriteLine("== Menu scene");
        var menu = Add<MainMenu>("MainMenu");
        menu.MainMenuPanel = new GameObject("MainMenuPanel");
        menu.RateUsPanel = Inactive("RateUsPanel");
        menu.QuitPanel = Inactive("QuitPanel");
        menu.LoadingPanel = Inactive("LoadingPanel");
        menu.btns = Enumerable.Range(1, 10).Select(level => Add<Button>("Level " + level)).ToArray();
        var unlock = Add<LevelUnlock>("LevelUnlock");
        // OnbtnClicked recolours each button's Image, so every level button needs one.
        foreach (var button in menu.btns) button.gameObject.AddComponent<Image>();
        // Levels 2 to 10 sit under LevelUnlock, which keeps child i open only while i is below the
        // unlocked level minus one. Here all nine lock and show their Lock, which must be each
        // button's child 0.
        foreach (var button in menu.btns.Skip(1))
        {
            button.transform.parent = unlock.transform;
            Inactive("Lock").transform.parent = button.transform;
        }
        Add<AudioSource>("ButtonSound");
        Engine.Run(0.3f);
        Console.WriteLine("Unlocked level: " + PlayerPrefs.GetInt("LevelComplete"));
        Console.WriteLine("Locked buttons: " + string.Join(", ", menu.btns.Skip(1).Where(b => !b.interactable && b.transform.GetChild(0).gameObject.activeInHierarchy).Select(b => b.name)));

        // LoadGamePlay asks for scene 1. This swaps the menu objects for a freshly built gameplay
        // scene, as loading would.
        SceneManager.sceneRequested = index =>
        {
            Engine.ClearScene();
            if (index == 1) BuildGameplay();
        };
        Console.WriteLine("== The player picks level 1 and presses Play");
        menu.OnbtnClicked(0);
        menu.SelectedLevel(1);
        menu.LoadGamePlay();
    }

    static void BuildGameplay()
    {
        Console.WriteLine("== Gameplay scene, level " + PlayerPrefs.GetInt("selectedIndex"));
        var fail = Add<LevelFailManager>("LevelFailManager");
        fail.LFPanel = Inactive("LevelFailPanel");
        fail.timetext = Add<Text>("Timer");
        fail.Blast = Add<AudioSource>("Blast");
        fail.LevelFailSound = Add<AudioSource>("LevelFailSound");
        var complete = Add<LevelComplete>("LevelComplete");
        complete.levelCompleteDialog = Inactive("LevelCompleteDialog");
        complete.RateusPanel = Inactive("RateUsPanel");
        complete.LevelCompleteSound = Add<AudioSource>("LevelCompleteSound");
        // Level end mutes every AudioSource except its own sound and the one named ButtonSound.
        Add<AudioSource>("ButtonSound");

        var player = new GameObject("Player") { tag = "Player" };
        var beam = player.AddComponent<LineRenderer>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Light>();
        var laser = player.AddComponent<LaserEffect>();
        laser.damage = new LaserDamage { damageValue = 25 };

        // The laser stops at Shootable objects but damages only those tagged Enemy.
        var enemy = new GameObject("Enemy") { tag = "Enemy", layer = LayerMask.NameToLayer("Shootable") };
        // The beam ends half a unit short of the hit, at z 11.5 here.
        enemy.transform.position = new Vector3(0, 0, 12);
        enemy.AddComponent<Collider>();
        var ai = enemy.AddComponent<v_AIController>();
        ai.currentHealth = ai.maxHealth = 100;
        // Once the enemy loses its v_AIController, this child destroys it and counts the kill.
        Add<EnemyDestroyer>("EnemyDestroyer").transform.parent = enemy.transform;

        Engine.Frame(0.1f);
        Console.WriteLine("== Laser on");
        laser.SetLaserFireable();
        laser.shootingNow();
        // The dialog appears about 0.8 s after the kill target is met, so the cap only matters if
        // the enemy never dies.
        for (int frame = 1; frame <= 30 && !complete.levelCompleteDialog.activeInHierarchy; frame++)
        {
            Engine.Frame(0.1f);
            Console.WriteLine($"Frame {frame}: beam {beam.GetPosition(0)} -> {beam.GetPosition(1)}, enemy health {ai.currentHealth}" +
                $"{(enemy ? "" : " (enemy gone)")}, kills {LevelComplete.Enemeycount}");
        }
        Console.WriteLine("Level complete dialog shown: " + complete.levelCompleteDialog.activeInHierarchy);
        Console.WriteLine("Stored LevelComplete: " + PlayerPrefs.GetInt("LevelComplete"));
        Console.WriteLine("Player time scale: " + vThirdPersonMotor.timeScale);
        Console.WriteLine("Timer text: " + fail.timetext.text);
    }
}
