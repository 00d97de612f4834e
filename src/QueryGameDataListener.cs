/*
 * Abstract component whose subclasses receive a resource query result as a message string.
 */
using UnityEngine;

public abstract class QueryGameDataListener : MonoBehaviour
{
    public abstract void onResourceResult(string msg);
}
