// Stand-ins for the Standard Assets' CrossPlatformInputManager and for Easy Touch Controls' ETCInput:
// axes and buttons that the host sets; and for PrefabEvolution's EvolvePrefab marker.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly HashSet<string> held = new HashSet<string>();

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { int f; return downFrame.TryGetValue(name, out f) && f == Time.frameCount; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        // Pressed from the next frame on, until released.
        public static void SetButtonDown(string name)
        {
            downFrame[name] = Time.frameCount + 1;
            held.Add(name);
        }

        public static void SetButtonUp(string name) { held.Remove(name); }
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
}

namespace PrefabEvolution
{
    public class EvolvePrefab : MonoBehaviour
    {
    }
}
