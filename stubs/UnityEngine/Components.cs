// Stand-in of the Unity engine: the built-in components, UI and scene management that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Unity's AudioSource has playOnAwake, on by default, so a clip set in the scene starts by
    /// itself; here the clip plays only after Play().
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = -1;
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1;
        public bool isPlaying => clip && startedAt >= 0 && Time.time < startedAt + clip.length;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    /// <summary>Plays named clips of one length, each held at its end as ClampForever does;
    /// at the end it sends endEvent, as an animation event does.</summary>
    public class Animation : Behaviour
    {
        public string clip = "";
        public string endEvent = "";
        public float length = 1;
        public string playing { get; private set; }
        float until;
        bool ended = true;

        public void Play(string animation)
        {
            playing = animation;
            until = Time.time + length;
            ended = false;
        }

        public bool IsPlaying(string animation) => playing == animation;

        void Start()
        {
            if (clip != "")
                Play(clip);
        }

        void Update()
        {
            if (ended || Time.time < until)
                return;
            ended = true;
            if (endEvent != "")
                gameObject.SendMessage(endEvent, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners)
                l(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float v;

        /// <summary>Setting a new value calls the onValueChanged listeners.</summary>
        public float value
        {
            get => v;
            // Unity's Slider clamps the value to minValue and maxValue, 0 to 1 by default. This
            // setter stores any number, so "slide VolumeSlider 5" keeps 5.
            set
            {
                if (v == value)
                    return;
                v = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>Loads the scene by name or path at the start of the next frame: the old scene's objects end.</summary>
        public static void LoadScene(string sceneName)
        {
            string name = Path.GetFileName(sceneName);
            if (Engine.Scenes.ContainsKey(name))
                Engine.nextScene = name;
            else
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
