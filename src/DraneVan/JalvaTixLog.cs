using UnityEngine;

namespace DraneVan
{

    /// <summary>
    /// The SDK's log, written to the Unity console.
    /// </summary>
    public static class JalvaTixLog
    {

        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

    }

}
