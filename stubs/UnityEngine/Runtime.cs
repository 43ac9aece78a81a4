// Stand-in for the rest of the Unity runtime that the game calls: time, resources, scenes, saved
// values, logs, platform, audio, cameras, immediate-mode GUI, sprites, bodies and collisions,
// animator and attributes. Nothing is drawn or simulated; sounds and opened addresses are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float timeSinceLevelLoad { get { return (float)Engine.sinceLevelLoad; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.LoadPrefab(path);
        }

        /// <summary>
        /// Does nothing in this stub. Unity frees assets that nothing references any more and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Engine.prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Engine.prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Engine.prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Engine.prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Engine.prefs.ContainsKey(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever machine runs it. Unity reports the platform
        /// the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + (clip == null ? "(no clip)" : clip.name) + (AudioListener.volume == 0f ? " (muted)" : ""));
        }

        public void Stop()
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && go.activeInHierarchy && camera != null && camera.enabled) { return camera; }
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    // Nothing is laid out here: a button is found by its label alone.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return Engine.inGui && text == Engine.pressedLabel;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }

        // A force over one physics step, on a body of mass 1.
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum HumanBodyBones
    {
        Spine,
        Chest,
        RightHand,
        RightIndexDistal
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    public struct AnimatorTransitionInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    // States change only through Play: the animator controller is art and is not here.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> mIntegers = new Dictionary<string, int>();
        private AnimatorStateInfo mState;

        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            return FindDescendant(transform, humanBoneId.ToString());
        }

        private static Transform FindDescendant(Transform parent, string name)
        {
            foreach (Transform child in parent.children)
            {
                Transform found = child.name == name ? child : FindDescendant(child, name);
                if (found != null) { return found; }
            }
            return null;
        }

        /// <summary>
        /// Gives "Base Layer" for any index. Unity gives the name of the layer at that index.
        /// </summary>
        public string GetLayerName(int layerIndex)
        {
            return "Base Layer";
        }

        // FNV-1a: the same hash for the same name on every run.
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) { hash = (hash ^ c) * 16777619; }
            return (int)hash;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            mState.fullPathHash = StringToHash(stateName);
            mState.normalizedTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return mState;
        }

        /// <summary>
        /// Always an empty info with hash 0, as if no transition were running. Unity reports the
        /// transition in progress on that layer.
        /// </summary>
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo();
        }

        public void SetInteger(string name, int value)
        {
            mIntegers[name] = value;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Like Unity, the load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneRequest = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }

        /// <summary>
        /// Does nothing here. In Unity it resizes the image's RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }
}
