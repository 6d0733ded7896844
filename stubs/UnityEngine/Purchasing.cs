// Stand-in for the engine's in-app purchase service. Initialising always succeeds; every purchase
// answers unpaid (OnPurchaseFailed). Only a test's own call to UnityPurchasing.ApproveNextPurchase
// makes the next purchase succeed, and then the listener's ProcessPurchase gets that product.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// ConfigurationBuilder collects the products, and Initialize at once hands the listener one
    /// Store that serves as both controller and extension provider. Each InitiatePurchase uses up
    /// the approval flag, even when the purchase fails. An id that was not added to the builder
    /// fails as ProductUnavailable, and an unapproved purchase fails as UserCancelled.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController { void InitiatePurchase(string productId); }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        internal string publicKey;

        public static ConfigurationBuilder Instance(StandardPurchasingModule first) => new ConfigurationBuilder();
        public T Configure<T>() where T : IStoreConfiguration => (T)(object)new GooglePlay { builder = this };

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }

        class GooglePlay : IGooglePlayConfiguration
        {
            public ConfigurationBuilder builder;
            public void SetPublicKey(string key) => builder.publicKey = key;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool approveNext;

        /// <summary>Stand-in only, for a test: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() => approveNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public List<Product> products;

            public void InitiatePurchase(string productId)
            {
                var product = products.FirstOrDefault(p => p.definition.id == productId);
                bool paid = approveNext && product != null;
                approveNext = false;
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.UserCancelled);
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            // Nothing was bought before on this device, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
