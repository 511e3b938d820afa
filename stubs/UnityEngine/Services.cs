// Stand-ins for the services around the game, which can't be had here: the leaderboard and sign-in (Social),
// the browser (Application.OpenURL), the ad service (Advertisements) and the app store's billing (Purchasing).
// None of them reaches anything: they print what they were asked, and the store answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        // No player is signed in here: the score is not posted.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Leaderboard " + board + ": score " + score + " not reported, no player signed in");
            callback(false);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        /// <summary>
        /// The placement id is ignored: once Initialize has run, every placement reports ready.
        /// </summary>
        public static bool IsReady(string placementId) => initialized;
        public static void Show() => Show("video");
        public static void Show(string placementId) => Debug.Log("Ad shown: " + placementId);
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // The store answers unpaid. Only the tests can set this (internal), to see a purchase go through.
        internal static bool pays;

        /// <summary>
        /// OnInitialized is called before Initialize returns, unlike the real service, which
        /// answers later; one object serves as both controller and extension provider.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                if (pays)
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
