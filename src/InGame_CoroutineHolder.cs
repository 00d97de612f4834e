using UnityEngine;

///<summary>
///This class holds coroutine when a scriptable object have a timed operationj
///</summary>
public class InGame_CoroutineHolder : MonoBehaviour
{
    static InGame_CoroutineHolder current;
    /// <summary>
    /// Created on first access, so scriptable objects can run coroutines without a holder placed in
    /// the scene.
    /// </summary>
    public static InGame_CoroutineHolder Current
    {
        get
        {
            if (current == null)
            {
                current = new GameObject("CoroutineHolder").AddComponent<InGame_CoroutineHolder>();
            }

            return current;
        }
    }

}
