// Stands in for Unity's Animator: plays nothing, records the states asked for, so a reader can see them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<string> played = new List<string>();

        internal override void Created() { played = new List<string>(); }
        public void Play(string stateName) { played.Add(stateName); }
        public void Rebind() { }
    }
}
