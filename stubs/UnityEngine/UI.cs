// Stand-in for the engine's UI, EventSystems and SceneManagement parts: the members the scripts call.
// Nothing is drawn and no scene file is read: a scene load is handed to the host, which builds that scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build indexes asked for, in order; index 1 is the gameplay scene.</summary>
        public static readonly List<int> requested = new List<int>();
        /// <summary>Set by the host, which builds the scene asked for.</summary>
        public static Action<int> sceneRequested;

        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("LoadScene " + sceneBuildIndex);
            requested.Add(sceneBuildIndex);
            sceneRequested?.Invoke(sceneBuildIndex);
        }

        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
    }
}
