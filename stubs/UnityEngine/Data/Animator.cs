// Stand-in of the Unity engine (UnityEngine.Animator): no animation; remembers the last trigger for the screen print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> namesByHash = new Dictionary<int, string>();

        public string LastTrigger { get; private set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                int result = (int)hash;
                namesByHash[result] = name;
                return result;
            }
        }

        public void SetTrigger(string name)
        {
            LastTrigger = name;
        }

        public void SetTrigger(int id)
        {
            string name;
            LastTrigger = namesByHash.TryGetValue(id, out name) ? name : "#" + id;
        }

        public void Rebind()
        {
            LastTrigger = null;
        }
    }
}
