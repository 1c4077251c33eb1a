using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine keeps static state (time, PlayerPrefs, the scene's objects).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, empty PlayerPrefs and no ad asked for.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ConsoliAds.Instance.requests.Clear();
    }

    protected static T Add<T>(string name = "GameObject") where T : Component, new() => new GameObject(name).AddComponent<T>();

    protected static GameObject Inactive()
    {
        var gameObject = new GameObject();
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static Collider Player() => new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();

    /// <summary>Reads a field, whatever its visibility, as the inspector shows it.</summary>
    protected static object Field(object target, string name) => FieldInfo(target, name).GetValue(target);

    protected static void SetField(object target, string name, object value) => FieldInfo(target, name).SetValue(target, value);

    static FieldInfo FieldInfo(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
