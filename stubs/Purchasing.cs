// Stand-in for Unity IAP: a store that never takes money. A purchase answers unpaid
// (OnPurchaseFailed) unless a test's own call to Store.PayForTest makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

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

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class ProductMetadata { public string localizedPriceString = ""; }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        /// <summary>
        /// The type argument is ignored here, unlike Unity IAP, whose product definition keeps the
        /// product's type.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// This stub calls OnInitialized before Initialize returns and never calls
        /// OnInitializeFailed. In Unity IAP the answer comes asynchronously once the store replies.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (var d in builder.products) store.products.all.Add(new Product { definition = d });
            Console.WriteLine("[store] initialized: " + string.Join(", ", builder.products.Select(p => p.id)));
            listener.OnInitialized(store, store);
        }
    }

    public class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static bool paysNext;
        readonly IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();
        internal Store(IStoreListener listener) { this.listener = listener; }

        // Only a test calls these: the next purchase is paid for; the store forgets every payment.
        public static void PayForTest() => paysNext = true;
        public static void ClearForTest() { paid.Clear(); paysNext = false; }

        public void InitiatePurchase(Product product)
        {
            Console.WriteLine("[store] purchase " + product.definition.id + ": " + (paysNext ? "paid" : "unpaid"));
            if (!paysNext) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
            paysNext = false;
            paid.Add(product.definition.id);
            // The result ProcessPurchase returns is ignored here. In Unity IAP, an answer of
            // Pending keeps the transaction open for a later call.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        // Gives back only what the store recorded as paid.
        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[store] restore: " + (paid.Count == 0 ? "nothing paid" : string.Join(", ", paid)));
            foreach (var p in products.all.Where(p => paid.Contains(p.definition.id))) listener.ProcessPurchase(new PurchaseEventArgs(p));
            callback(true);
        }
    }
}
