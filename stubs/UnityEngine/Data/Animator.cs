// Stand-in of the Unity engine (UnityEngine.Animator): no animation.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Animator sets the trigger parameter of its
        /// state machine.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public void SetTrigger(int id)
        {
        }

        public void Rebind()
        {
        }
    }
}
