// Stand-ins for the Unity engine's UI, events, navigation, scenes and timelines (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.AI, UnityEngine.SceneManagement, UnityEngine.Playables) and
// for TextMeshPro (TMPro), written from how src/ uses them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events call their listeners over a copy of the list, so a listener added during Invoke first
    /// runs on the next call. Slider notifies only when its value setter changes the value.
    /// NavMeshAgent and PlayableDirector advance only through their internal Step methods.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        internal override string Describe() => enabled ? $"image alpha {color.a:0.##}" : null;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        internal override string Describe() => interactable ? "button" : "button locked";
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Clamped to the range; a change raises onValueChanged.</summary>
        public float value
        {
            get => _value;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(float input) => _value = Math.Clamp(input, minValue, maxValue);
        internal override string Describe() => $"slider {_value:0.##}";
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        internal override string Describe() => enabled ? $"text \"{text}\" alpha {color.a:0.##}" : null;
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public void SetTextWithoutNotify(string input) => text = input;
        internal override string Describe() => $"field \"{text}\"";
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at speed; the scene's floor is its mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity { get; private set; }
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true here; Unity's returns false when no path can be requested.
            return true;
        }

        internal void Step(float dt)
        {
            if (destination == null || dt <= 0) return;
            var way = destination.Value - transform.position;
            if (way.magnitude <= speed * dt)
            {
                transform.position = destination.Value;
                destination = null;
                velocity = Vector3.zero;
                return;
            }
            velocity = way.normalized * speed;
            transform.position += velocity * dt;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers a builder for each scene name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.Playables
{
    /// <summary>A timeline of duration seconds; stopped is raised when playback reaches the end.</summary>
    public class PlayableDirector : Behaviour
    {
        public bool playOnAwake = true;
        public double duration;
        public double time;
        bool? playing;
        public event Action<PlayableDirector> stopped;

        public void Play() { playing = true; time = 0; }
        public void Stop() { playing = false; time = 0; }

        internal void Step(float dt)
        {
            playing ??= playOnAwake;
            if (playing != true) return;
            time += dt;
            if (time < duration - 1e-4) return;
            playing = false;
            stopped?.Invoke(this);
        }

        internal override string Describe() => $"timeline {(playing == true ? "playing" : "stopped")} {time:0.##}/{duration}";
    }
}
