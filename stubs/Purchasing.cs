// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that answers unpaid. Every
// purchase fails (OnPurchaseFailed); no key, setting or date changes that. Only a test's own call to
// UnpaidStore.ApproveNextPurchase lets the next one through.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId => id;
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Every product counts as purchasable here, whereas in Unity IAP this value reflects what
        /// the store reports.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public void AddProduct(string id, ProductType type) { products.all.Add(new Product { definition = new ProductDefinition { id = id } }); }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            UnpaidStore store = new UnpaidStore(listener, builder.products);
            // Initialization succeeds inside this call, whereas Unity IAP reports it later and can
            // call OnInitializeFailed instead.
            listener.OnInitialized(store, store);
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    // the billing service: unpaid, unless a test approves the next purchase
    public class UnpaidStore : IStoreController, IExtensionProvider
    {
        static bool approved;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal UnpaidStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public static void ApproveNextPurchase() { approved = true; }

        public void InitiatePurchase(Product product)
        {
            bool paid = approved;
            approved = false;
            // The listener's result is discarded here, whereas Unity IAP uses it to decide whether
            // a purchase stays pending.
            if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
