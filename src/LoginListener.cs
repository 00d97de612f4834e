/*
 * Abstract component whose subclasses react to SDK initialization and login succeeding or failing.
 */
using UnityEngine;

public abstract class LoginListener : MonoBehaviour
{
    public abstract void InitSDKSuccessful();
    public abstract void InitSDKFail();
    public abstract void LoginSuccess();
    public abstract void LoginFail();
}
