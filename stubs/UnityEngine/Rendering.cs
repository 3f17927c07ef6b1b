// Stand-in for the Unity engine: renderers, animation and audio, kept as plain data with no renderer or sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material Copy()
        {
            return new Material { floats = new Dictionary<string, float>(floats), colors = new Dictionary<string, Color>(colors) };
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.GetValueOrDefault(name);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return colors.GetValueOrDefault(name);
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size = Vector2.one;
        public Material material = new Material();

        public Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(transform.lossyScale.x), size.y * Mathf.Abs(transform.lossyScale.y))); }
        }

        internal override void Copied()
        {
            material = material.Copy();
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        internal override void Copied()
        {
            positions = (Vector3[])positions.Clone();
        }
    }

    public class Canvas : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // Every clip lasts one second: the state's time is the time since a parameter last changed
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        double changed;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
            {
                changed = Time.time;
            }
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            // In Unity a trigger resets itself once a transition uses it; in this stub it is a
            // bool that stays true until SetBool clears it.
            SetBool(name, true);
        }

        public bool GetBool(string name)
        {
            return parameters.GetValueOrDefault(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored in this stub, while Unity reports the state of the layer it is
            // given.
            return new AnimatorStateInfo { normalizedTime = (float)(Time.time - changed) };
        }

        internal override void Copied()
        {
            parameters = new Dictionary<string, bool>(parameters);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// These draw nothing in the stub, where Unity draws them in the editor's Scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    // With no sound device, a sound played is a line in the log
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float pitch = 1f;
        float level = 1f;

        // Use to keep the volume between 0 and 1, as Unity does
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0f, 1f); }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Level.log.Add($"sound: {clip.name} (volume {volume:F2}, pitch {pitch:F2})");
        }

        // Use to play the source's own clip, over and over while it loops
        public void Play()
        {
            Level.log.Add($"sound: {clip.name} (volume {volume:F2}, pitch {pitch:F2}{(loop ? ", looping" : "")})");
        }

        public void Stop()
        {
            Level.log.Add($"sound stopped: {clip.name}");
        }
    }
}
