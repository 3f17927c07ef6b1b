// Stand-in for the Unity engine: the UI, audio mixer, events, scene, input and TextMesh Pro parts that the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        float current;

        // Use to keep the value between 0 and maxValue
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0f, maxValue); }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : UnityEngine.Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Every name is accepted and true returned; Unity returns false for a parameter the
            // mixer does not expose.
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : UnityEngine.Object
    {
        public AudioMixer audioMixer;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ForEach(call => call());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Raised with the level's name once the old level has ended, so that the host lays out the new one
        public static event Action<string> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            // Outside a frame, the old level ends and the new one wakes before LoadScene returns;
            // Unity loads it in the next frame.
            Level.Load(sceneName);
        }

        internal static void Loaded(string sceneName)
        {
            sceneLoaded?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            InputActionPhase phase;
            object value;

            // Use to make the context that an action's callback gets
            public CallbackContext(InputActionPhase phase, object value = null)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            public T ReadValue<T>()
            {
                // A value of another type reads as default here; Unity throws.
                return value is T read ? read : default;
            }
        }
    }
}

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo;
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int maxVisibleCharacters = 99999;

        public TMP_TextInfo textInfo
        {
            get { return new TMP_TextInfo { characterCount = text.Length, characterInfo = Array.ConvertAll(text.ToCharArray(), c => new TMP_CharacterInfo { character = c }) }; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
