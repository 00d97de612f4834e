/*
 * On each left-button press, raycasts the pointer position against the GraphicRaycaster on this
 * object and records in UIRaycast whether any UI element was hit. The miss branch acts only when
 * the flag changes from hit to miss, so OnRaycastFalse fires once per change and not on every
 * empty click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CanvasDetectRaycast : MonoBehaviour
{
    public Variable_Bool UIRaycast;
    public UnityEvent_Base OnRaycastFalse;

    GraphicRaycaster m_Raycaster;
    PointerEventData m_PointerEventData;
    EventSystem m_EventSystem;

    private void Start()
    {
        m_Raycaster = GetComponent<GraphicRaycaster>();
        m_EventSystem = GetComponent<EventSystem>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_PointerEventData = new PointerEventData(m_EventSystem);
            m_PointerEventData.position = Input.mousePosition;

            List<RaycastResult> results = new List<RaycastResult>();
            m_Raycaster.Raycast(m_PointerEventData, results);

            if (results.Count == 0)
            {
                if (UIRaycast.runtimeValue)
                {
                    UIRaycast.RuntimeValue = false;
                    OnRaycastFalse.Invoke();
                }
            }
            else
            {
                UIRaycast.runtimeValue = true;
            }
        }
    }

    /// <summary>
    /// Fires OnRaycastFalse directly, without raycasting or changing UIRaycast.
    /// </summary>
    public void InvokeOnDown()
    {
        OnRaycastFalse.Invoke();
    }
}
