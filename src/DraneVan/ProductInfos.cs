/*
 * Serializable pair of a store product identifier and its product type.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


namespace DraneVan
{
    [Serializable]
    public class ProductInfos
    {
        public string productId;
        public Juicy.ProductType type;
    }
}
