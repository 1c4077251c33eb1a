// Replacement for Standard Assets' cross-platform input: axes hold what the host sets, 0 unless set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;

        /// <summary>For the host: moves a stick or the look input.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
