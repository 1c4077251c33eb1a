// Stand-in for the engine's built-in components (Animator, Animation, AudioSource, Light, renderers,
// ParticleSystem, Rigidbody, Collider) and its physics raycast. Nothing is drawn or heard: each keeps
// what the scripts set, for the scripts and the host to read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        string state;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var value) ? value : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        /// <summary>For the host: puts layer 0 in the named state.</summary>
        public void Play(string stateName) => state = stateName;
    }

    public class Animation : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>How often Play started the source, and the clips PlayOneShot played, for the host to read.</summary>
        public int timesPlayed;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            timesPlayed++;
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Light : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component { }

    public class Rigidbody : Component { }

    /// <summary>A sphere of `radius` around its object's position, for raycasts.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider on an active object, on the mask's layers, that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var direction = ray.direction.normalized;
            foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                var toCentre = collider.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, direction);
                float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                float radiusSquared = collider.radius * collider.radius;
                if (missSquared > radiusSquared) continue;
                float distance = along - (float)Math.Sqrt(radiusSquared - missSquared);
                if (distance < 0 || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = collider, point = ray.origin + direction * distance, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        // The engine's built-in layers; the project's own are given 8 and up in the order they are first named,
        // as its layer settings would.
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames) mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }
}
