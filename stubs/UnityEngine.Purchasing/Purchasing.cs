// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing; no store here): initialises with every product unowned at "$1.99" and answers each purchase unpaid; only StoreStandIn.CompletePurchase pays.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // Every product gets the fixed price string "$1.99"; in Unity the localized price
            // comes from the store once initialisation succeeds.
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type }, metadata = new ProductMetadata { localizedPriceString = "$1.99" } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool hasReceipt { get; internal set; }
        public bool availableToPurchase { get; internal set; } = true;
    }

    public class ProductCollection
    {
        internal List<Product> all;

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn.listener = listener;
            StoreStandIn.controller = new StoreStandIn.Controller { products = new ProductCollection { all = builder.products } };
            // The listener is told of success at once, inside this call, and OnInitializeFailed is
            // never raised; Unity initialises asynchronously and reports later.
            listener.OnInitialized(StoreStandIn.controller, StoreStandIn.controller);
        }
    }

    /// Host- and test-facing side of the store stand-in.
    public static class StoreStandIn
    {
        internal static IStoreListener listener;
        internal static Controller controller;

        internal class Controller : IStoreController, IExtensionProvider
        {
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: purchase of " + product.definition.id + " declined (no store here)");
                // Every purchase fails with PaymentDeclined inside the call, where Unity would
                // open the store's purchase flow.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        /// Test only: the store reports a paid purchase of productId to the last initialised listener.
        public static PurchaseProcessingResult CompletePurchase(string productId)
        {
            Product product = controller.products.WithID(productId);
            product.hasReceipt = true;
            return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
