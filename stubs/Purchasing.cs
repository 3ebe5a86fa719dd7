// Stand-in for the Unity IAP billing service: the types that Purchaser uses. It answers unpaid:
// InitiatePurchase reports OnPurchaseFailed and grants nothing, unless a test's own call to
// PayNextPurchase has made it pay once; then it gives the product a receipt and calls ProcessPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public bool hasReceipt => receipt != null;
        public string receipt;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        /// <summary>
        /// The module argument is ignored in this stub.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool payNext;

        /// <summary>Makes the next purchase go through as paid. Only a test calls it.</summary>
        public static void PayNextPurchase() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // OnInitialized is called at once, inside Initialize; Unity IAP finishes
            // initialization asynchronously and can report OnInitializeFailed instead.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                if (!payNext) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                payNext = false;
                product.receipt = Guid.NewGuid().ToString();
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            /// <summary>
            /// Restoring always reports false and restores nothing, unlike the real Apple
            /// extension, which asks the App Store and reports true on success.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }
    }
}
