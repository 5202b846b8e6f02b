// Stand-in for Prime31's Google IAB plugin (Utils, GooglePurchase, GoogleSkuInfo, GoogleIABManager,
// GoogleIAB). Billing answers unpaid and synchronously: purchases always fail, nothing is bought.
// GoogleIABManager.raisePurchaseSucceeded exists ONLY for a test's own calls; game code (src/, example/)
// must never call it. raisePurchaseFailed gives billing's failed answers (GoogleIAB's own, or a test's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(obj is IEnumerable items && !(obj is string) ? string.Join(", ", items.Cast<object>()) : obj);
        }
    }

    public class GooglePurchase
    {
        public string productId;

        public override string ToString()
        {
            return productId;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;

        public override string ToString()
        {
            return productId;
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        // Test-only.
        public static void raisePurchaseSucceeded(string productId)
        {
            purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
        }

        public static void raisePurchaseFailed(string error, int errorCode)
        {
            purchaseFailedEvent?.Invoke(error, errorCode);
        }

        // Used by the GoogleIAB stand-in only.
        internal static void ReportBillingSupported()
        {
            billingSupportedEvent?.Invoke();
        }

        internal static void ReportInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            queryInventorySucceededEvent?.Invoke(purchases, skus);
        }

        internal static void ReportConsumeFailed(string error)
        {
            consumePurchaseFailedEvent?.Invoke(error);
        }
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey)
        {
            // The public key goes unused here, and billingSupportedEvent fires inside the call;
            // the plugin passes the key to Google Play billing and reports support later, from
            // billing's callback.
            GoogleIABManager.ReportBillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            // No purchases come back, and each SKU carries only its productId; the plugin returns
            // the account's owned purchases and full SKU details.
            GoogleIABManager.ReportInventory(new List<GooglePurchase>(),
                skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
        }

        public static void purchaseProduct(string sku)
        {
            GoogleIABManager.raisePurchaseFailed("unpaid: billing stand-in declines " + sku, 6);
        }

        public static void consumeProduct(string sku)
        {
            GoogleIABManager.ReportConsumeFailed("unpaid: billing stand-in has nothing to consume for " + sku);
        }
    }
}
