// Stand-in for the Prime31 Google in-app billing plug-in (GoogleIAB) and the P31RestKit namespaces.
// The store answers unpaid: purchaseProduct fires purchaseFailedEvent, unless a test's own call has
// marked that product paid (MarkPaidForTest); then the purchase and inventory events fire as the
// store's would, and consumeProduct removes the purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace P31RestKit
{
    /// <summary>Marks the namespace; the scripts import it but use none of its types.</summary>
    internal static class NamespaceMarker { }
}

namespace P31RestKit.UnityFramework
{
    /// <summary>Marks the namespace; the scripts import it but use none of its types.</summary>
    internal static class NamespaceMarker { }
}

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string originalJson;
        public string developerPayload;
    }

    public class GoogleSkuInfo
    {
        public string productId;
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is System.Collections.IEnumerable list && !(obj is string))
                foreach (object item in list) UnityEngine.Debug.Log(item);
            else UnityEngine.Debug.Log(obj);
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void RaiseInventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
        internal static void RaisePurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
        internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void RaiseAwaitingVerification(string data, string signature) { purchaseCompleteAwaitingVerificationEvent?.Invoke(data, signature); }

    }

    public static class GoogleIAB
    {
        static readonly HashSet<string> paidForTest = new HashSet<string>();
        static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
        static int orderCount;

        /// <summary>The purchases the store holds that are not consumed yet.</summary>
        public static IReadOnlyList<GooglePurchase> OwnedPurchases { get { return owned; } }

        /// <summary>Test side only: the next purchase of this product is paid.</summary>
        public static void MarkPaidForTest(string productId) { paidForTest.Add(productId); }

        /// <summary>Test side only: forgets paid marks and purchases.</summary>
        public static void ResetForTest() { paidForTest.Clear(); owned.Clear(); }

        public static void init(string publicKey) { GoogleIABManager.RaiseBillingSupported(); }

        public static void queryInventory(string[] skus)
        {
            List<GooglePurchase> purchases = owned.Where(p => skus != null && skus.Contains(p.productId)).ToList();
            GoogleIABManager.RaiseInventory(purchases, skus == null ? new List<GoogleSkuInfo>() : skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!paidForTest.Remove(sku))
            {
                GoogleIABManager.RaisePurchaseFailed("Unable to buy item: not paid", 1);
                return;
            }
            orderCount++;
            string orderId = "TEST." + DateTime.UtcNow.Ticks + "." + orderCount;
            GooglePurchase purchase = new GooglePurchase
            {
                productId = sku,
                orderId = orderId,
                developerPayload = developerPayload,
                originalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + sku + "\",\"purchaseState\":0,\"developerPayload\":\"" + developerPayload + "\"}",
            };
            owned.Add(purchase);
            GoogleIABManager.RaiseAwaitingVerification(purchase.originalJson, "test-signature");
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase p = owned.FirstOrDefault(x => x.productId == sku);
            if (p != null) owned.Remove(p);
        }
    }
}
