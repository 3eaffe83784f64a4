// Stand-in for UnityEngine.Audio's AudioMixer: a dictionary of exposed float parameters, no mixing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> exposedParameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            if (!exposedParameters.ContainsKey(name))
            {
                return false;
            }
            exposedParameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => exposedParameters.TryGetValue(name, out value);
    }
}
