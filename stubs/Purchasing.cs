// Stand-in for the billing service (Unity IAP). There is no store here: it answers unpaid. Nothing is
// bought unless a test's own call completes a purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition { public string id; }

    public class Product { public ProductDefinition definition; }

    public class PurchaseEventArgs { public Product purchasedProduct; }

    public static class PurchaseManager
    {
        static readonly HashSet<string> bought = new HashSet<string>();
        public static event Action<PurchaseEventArgs> OnPurchaseConsumable;
        public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;

        /// <summary>The store's record: false for every product no test has bought.</summary>
        public static bool CheckBuyState(string id) { return bought.Contains(id); }

        /// <summary>For tests only: records the product as bought and raises its event.</summary>
        public static void CompletePurchaseForTest(string id, bool consumable)
        {
            bought.Add(id);
            PurchaseEventArgs args = new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = id } } };
            (consumable ? OnPurchaseConsumable : OnPurchaseNonConsumable)?.Invoke(args);
        }

        internal static void Clear()
        {
            bought.Clear();
            OnPurchaseConsumable = null;
            OnPurchaseNonConsumable = null;
        }
    }
}
