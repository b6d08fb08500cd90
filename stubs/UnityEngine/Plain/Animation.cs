// Part of the Unity engine stand-in: Animator and the legacy Animation, plain state; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        int state;
        public float speed { get; set; } = 1f;
        public Vector3 rootPosition { get; set; }

        /// <summary>Unity's hash of a name: the CRC-32 of its UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            return (int)~crc;
        }

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;

        /// <summary>Makes the named state current; a name without a layer is in "Base Layer".</summary>
        public void Play(string stateName) => state = StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName);
        /// <summary>The controller's transitions that a job needs, each `trigger&amp;bool&amp;!bool>state`: when its trigger
        /// and bools are set and its `!` bools are not, as the state is read, the state becomes current and uses up the trigger.</summary>
        public string[] transitions;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            foreach (string t in transitions ?? new string[0])
            {
                string[] when = t.Split('>')[0].Split('&');
                if (System.Array.TrueForAll(when, c => c.StartsWith("!") ? !Get<bool>(c.Substring(1)) : Get<bool>(c)))
                {
                    parameters[when[0]] = false;
                    Play(t.Split('>')[1]);
                }
            }
            return new AnimatorStateInfo { nameHash = state };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        internal string name;
        public float speed { get; set; } = 1f;
        public float length => 0f;
        public static implicit operator bool(AnimationState state) => state != null;
    }

    /// <summary>The legacy Animation: its states are its clip's and the ones it has been told to play.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationClip _clip;
        public AnimationClip clip { get => _clip; set { _clip = value; if (value != null) State(value.name); } }
        public bool isPlaying { get; private set; }

        AnimationState State(string name)
        {
            AnimationState s = states.Find(x => x.name == name);
            if (s == null) states.Add(s = new AnimationState { name = name });
            return s;
        }

        public AnimationState this[string name] => states.Find(x => x.name == name) ?? (_clip != null && _clip.name == name ? State(name) : null);
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

        public bool Play() => isPlaying = true;
        public bool Play(string animation) { State(animation); return isPlaying = true; }
        public AnimationState PlayQueued(string animation) { isPlaying = true; return State(animation); }
        public void Stop() => isPlaying = false;
    }
}
