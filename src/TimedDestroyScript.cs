/*
 * Each time the object is enabled, waits timeToDestroy seconds, then deactivates it, destroys it,
 * or hands it to Manager_Storage.NewDestroy, depending on its flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedDestroyScript : MonoBehaviour
{
    public float timeToDestroy;
    public bool newDestroy,onlyDesactivate;

    private void OnEnable()
    {
        StartCoroutine(SelfDestroy());
    }

    IEnumerator SelfDestroy()
    {
        yield return new WaitForSeconds(timeToDestroy);

        // onlyDesactivate takes precedence over newDestroy; disabling the object first stops this
        // coroutine, and re-enabling restarts the full wait.
        if (!onlyDesactivate)
        {
            if (!newDestroy)
            {
                Destroy(gameObject);

            }
            else
            {
                Manager_Storage.NewDestroy(gameObject);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

}
