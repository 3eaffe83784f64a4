// Stand-in for UnityEngine.Audio's AudioMixer: a dictionary of exposed float parameters, no mixing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> exposedParameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            if (exposedParameters.ContainsKey(name))
            {
                exposedParameters[name] = value;
            }
        }
    }
}
