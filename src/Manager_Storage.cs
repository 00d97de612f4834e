/*
 * Pools GameObjects by name so that deactivated objects are reused instead of instantiated again.
 * NewDestroy deactivates an object and files it under its name with "(Clone)" removed. Each
 * NewInstantiate overload takes the oldest filed object of the requested name. If there is none,
 * it instantiates a new one under a shared "TMPObjects" root or a given parent. The dictionary is
 * static, so its lists persist across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_Storage : MonoBehaviour
{
    static Transform tmpObject;
    static Transform TMPObject
    {
        get
        {
            // Unity's null check also catches a destroyed root, so a new root is made after a
            // scene load.
            if (tmpObject == null)
            {
                tmpObject = new GameObject("TMPObjects").transform;
            }
            return tmpObject;
        }
    }
    public static Dictionary<string, List<GameObject>> _storageDict = new Dictionary<string, List<GameObject>>();

    static List<GameObject> CreateStorage(string _toCreateStore)
    {
        _storageDict.Add(_toCreateStore, new List<GameObject>());
        return _storageDict[_toCreateStore];
    }
    static List<GameObject> CheckList(string _name)
    {
        if (_storageDict.ContainsKey(_name))
        {
            return _storageDict[_name];
        }
        else
        return CreateStorage(_name);
    }

    static bool ChildAvailable(List<GameObject> _toCheck)
    {
        if (_toCheck.Count > 0)
        {
            return true;
        }
        else
        return false;
    }

    static GameObject PrivateNewInstantiate(GameObject _requestObject)
    {
        // Stripping "(Clone)" lets a prefab named Ball and its instances named Ball(Clone) share
        // the key Ball. Note that the passed object's own name is rewritten.
        _requestObject.name = _requestObject.name.Replace("(Clone)", "");
        List<GameObject> _newList = CheckList(_requestObject.name);
        if (ChildAvailable(_newList))
        {
            // Taking index 0 means objects come back in the order they were stored.
            GameObject toReturn = _newList[0];
            _newList.Remove(toReturn);
            return toReturn;
        }
        else
        return null;
    }

    public static GameObject NewInstantiate(GameObject _requestObject)
    {
        GameObject toReturn = PrivateNewInstantiate(_requestObject);
        if (toReturn != null)
        {
            // A reused object keeps the position, rotation and parent it had when it was stored.
            toReturn.SetActive(true);
        }
        else
        {
            toReturn = Instantiate(_requestObject, TMPObject);
        }
        return toReturn;
    }
    public static GameObject NewInstantiate(GameObject _requestObject, Vector3 _worldPos, Transform _requestParent)
    {
        GameObject toReturn = PrivateNewInstantiate(_requestObject);
        if (toReturn != null)
        {
            // The Transform passed as the second argument converts to bool true, so this calls
            // SetParent with worldPositionStays true, and the position is set right after.
            toReturn.transform.SetParent(_requestParent, TMPObject);
            toReturn.transform.position = _worldPos;
            toReturn.SetActive(true);
        }
        else
        {
            toReturn = Instantiate(_requestObject, _worldPos, Quaternion.identity, _requestParent);
        }
        return toReturn;
    }

    public static GameObject NewInstantiate(GameObject _requestObject, Vector3 _worldPos)
    {
        GameObject toReturn = PrivateNewInstantiate(_requestObject);
        if (toReturn != null)
        {
            toReturn.transform.position = _worldPos;
            toReturn.SetActive(true);
        }
        else
        {
            toReturn = Instantiate(_requestObject, _worldPos, Quaternion.identity, TMPObject);
        }
        return toReturn;
    }

    public static void NewDestroy(GameObject _requestObject)
    {
        _requestObject.name = _requestObject.name.Replace("(Clone)", "");
        CheckList(_requestObject.name).Add(_requestObject);
        _requestObject.SetActive(false);
    }
}
