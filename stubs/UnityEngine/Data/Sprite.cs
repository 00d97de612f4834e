// Stand-in of the Unity engine (UnityEngine.Sprite): a named image asset without pixels.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
