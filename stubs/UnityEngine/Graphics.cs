// Stand-in for the Unity engine's rendering, animation and audio components: they keep the values
// that the scripts set, and nothing is drawn or heard. Camera.main is orthographic.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public float startSpeed { get; set; } = 5f;
        /// <summary>
        /// Play does nothing in this stub, so no particles are emitted, unlike Unity, which starts
        /// the system.
        /// </summary>
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;
    }

    public class AnimationClip : Object
    {
        /// <summary>Set by whoever makes the clip, as the editor would.</summary>
        public float length { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps its parameters and the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        string _state = "";

        public float speed { get; set; } = 1f;

        public void Play(string stateName) { _state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { _state = stateName; }
        /// <summary>
        /// Any parameter name is stored here, whereas Unity logs a warning when the name is not a
        /// parameter of the animator's controller.
        /// </summary>
        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetTrigger(string name) { _parameters[name] = true; }
        public bool GetBool(string name) { return _parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return _parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = _state }; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first live, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineLoop.SceneObjects().Where(go => go.Live && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2 * HalfWidth,
                               p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(((position.x - p.x) / (2 * HalfWidth) + 0.5f) * Screen.width,
                               ((position.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - p.z);
        }

        internal static Vector3 ScreenToWorld(Vector3 screen)
        {
            Camera cam = main;
            return cam != null ? cam.ScreenToWorldPoint(screen) : screen;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public static class GUILayout
    {
        /// <summary>
        /// Always returns false in this stub, so no button ever reads as clicked, whereas Unity
        /// returns true in the frame the button is clicked.
        /// </summary>
        public static bool Button(string text) { return false; }
    }
}
