// Stand-in for UnityEngine's Animator: parameters only; clips bound by the host send their events by name after their time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        struct Binding
        {
            public string parameter, eventName;
            public object value;
            public float time;
        }

        class Pending
        {
            public string parameter, eventName;
            public float left;
        }

        List<Binding> bindings = new List<Binding>();
        [System.NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [System.NonSerialized] List<Pending> pending = new List<Pending>();

        // Host: when `parameter` is set to `value` (an int or a float, as its setter), `eventName` is sent to this
        // GameObject after `time` seconds of game time, unless the parameter changes first.
        public void Bind(string parameter, object value, float time, string eventName)
        {
            bindings.Add(new Binding { parameter = parameter, value = value, time = time, eventName = eventName });
        }

        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);

        void Set(string name, object value)
        {
            if (parameters.TryGetValue(name, out var old) && old.Equals(value))
            {
                return;
            }
            parameters[name] = value;
            pending.RemoveAll(p => p.parameter == name);
            foreach (var b in bindings)
            {
                if (b.parameter == name && value.Equals(b.value))
                {
                    pending.Add(new Pending { parameter = name, eventName = b.eventName, left = b.time });
                }
            }
        }

        protected internal override void OnEngineFrame()
        {
            foreach (var p in pending)
            {
                p.left -= Time.deltaTime;
            }
            while (true)
            {
                int k = -1;
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].left <= 0f && (k < 0 || pending[i].left < pending[k].left))
                    {
                        k = i;
                    }
                }
                if (k < 0)
                {
                    return;
                }
                string e = pending[k].eventName;
                pending.RemoveAt(k);
                gameObject.SendMessage(e);
            }
        }
    }
}
