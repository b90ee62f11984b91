/*
 * Wraps Unity IAP for a consumable donation and a non-consumable no-ads product. Init registers
 * both and hands a Store listener to UnityPurchasing. A Buy call records an analytics location
 * and, on mobile, starts the purchase with a callback. ProcessPurchase sets the matching UserData
 * flag, which turns off hint ads, and reports true to the waiting callback; OnPurchaseFailed
 * reports false.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public static class InApp {
    private const string RestoreLocation = "RestoreLocation";

    const string Donation = "com.selvelio.escapelala.donation";
    const string NoAds = "com.selvelio.escapelala.noads";

    static Store _store;
    /// <summary>
    /// Label sent with purchase analytics; it stays RestoreLocation until the first Buy call in
    /// this run.
    /// </summary>
    static string Location = RestoreLocation;

    public static void Init() {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(Donation, ProductType.Consumable);
        builder.AddProduct(NoAds, ProductType.NonConsumable);

        _store = new Store();
        UnityPurchasing.Initialize(_store, builder);
    }

    public static void BuyDonation(string location, Action<bool> callback) {
        Location = location;
        // Off mobile, no purchase starts and the callback is never called.
        if (Application.isMobilePlatform) {
            _store.Buy(Donation, callback);
        }
    }

    public static void BuyNoAds(string location, Action<bool> callback) {
        Location = location;
        if (Application.isMobilePlatform) {
            _store.Buy(NoAds, callback);
        }
    }

    public class Store : IStoreListener {
        IStoreController _controller;
        IExtensionProvider _extensions;

        /// <summary>
        /// Only one purchase can wait at a time, so a second Buy replaces the earlier callback.
        /// </summary>
        Action<bool> _purchaseCallback;

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            _controller = controller;
            _extensions = extensions;
        }

        public void StartPurchase(string id) {
            _controller.InitiatePurchase(id);
        }

        public void OnInitializeFailed(InitializationFailureReason error) {
            Analytics.SendEvent("InApp:InitializeFailed:" + error.ToString());
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
            Analytics.SendEvent("InApp:PurchaseFailed:" + i.definition.id + ":" + p.ToString());

            // The callback is cleared after use so a later purchase event cannot call it again.
            if (_purchaseCallback != null) _purchaseCallback(false);
            _purchaseCallback = null;
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
            if (e.purchasedProduct.definition.id == Donation) {
                // Purchases delivered before any Buy in this run set the flag but send no revenue
                // event.
                if (Location != RestoreLocation) {
                	Analytics.Purchase(99, "Donation", Location);
                }
                UserData.Donated = true;
            }
            if (e.purchasedProduct.definition.id == NoAds) {
                if (Location != RestoreLocation) {
                	Analytics.Purchase(99, "NoAds", Location);
                }
                UserData.BoughtNoAds = true;
            }

            if (_purchaseCallback != null) _purchaseCallback(true);
            _purchaseCallback = null;

            // Complete tells Unity IAP the purchase is fully handled, so it is not delivered
            // again.
            return PurchaseProcessingResult.Complete;
        }

        public void Buy(string id, Action<bool> callback) {
            _purchaseCallback = callback;
            StartPurchase(id);
        }
    }
}
