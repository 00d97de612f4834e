/*
 * Abstract base for components that receive a payment result code, product id and order id.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public abstract class PayListener : MonoBehaviour
{

    public abstract void PayResult(int code, string productId, string orderId);
  
}
