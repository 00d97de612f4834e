// Stand-in of the app store's purchase restoring: nothing was ever bought here.
using System;
using System.Collections.Generic;
using Juicy;
using UnityEngine;

namespace DraneVan
{
    public static class StoreStandIn
    {
        public static void RestorePurchases(Action<List<ProductSummary>> onRestored)
        {
            Debug.Log("StoreStandIn : RestorePurchases : no purchase");
            onRestored(new List<ProductSummary>());
        }
    }
}
