// Stand-ins for UnityEngine's plain components and helpers: they keep what is set and draw nothing
// (Animator, Renderer, SpriteRenderer, Material, Light, StaticBatchingUtility, Gizmos).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state = "";
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public override string ToString() { return "Material " + color; }
    }

    public class Renderer : Component
    {
        Material instance;
        public Material sharedMaterial = new Material();

        // Each renderer gets its own copy of the shared material on first use, as the engine does.
        public Material material
        {
            get
            {
                if ((object)instance == null) instance = new Material { color = sharedMaterial.color };
                return instance;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { Debug.Log("StaticBatchingUtility: combined " + staticBatchRoot.name); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
