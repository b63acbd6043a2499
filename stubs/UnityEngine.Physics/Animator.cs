// Stands in for Unity's Animator: plays nothing, records the state asked for and the parameters set,
// so a reader can see them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string defaultState;   // the controller's entry state, set by a scene builder
        public float speed = 1f;
        public List<string> played = new List<string>();
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        string current;

        // The state last played; Rebind (and a fresh clone) go back to defaultState.
        public string state => current ?? defaultState;

        internal override void Created() { current = null; played = new List<string>(); parameters = new Dictionary<string, object>(); }
        public void Play(string stateName) { current = stateName; played.Add(stateName); }
        public void Rebind() { current = null; parameters.Clear(); }
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    }
}
