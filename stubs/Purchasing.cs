// Stand-in for Unity IAP: a store that answers unpaid. Initialize hands the listener a controller
// with the products the builder added; a purchase fails; Apple's restore restores nothing. Only a
// caller's own ProcessPurchase with a purchase it made stands for a paid store.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;

        public Product(string id)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id };
        }
    }

    public class ProductCollection : List<Product>
    {
        public Product WithID(string id)
        {
            return Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            // The product type is dropped, and every product keeps availableToPurchase true; in
            // Unity IAP, availability comes from the store.
            products.Add(new Product(id));
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            // The listener hears OnInitialized before Initialize returns; Unity IAP reports it
            // later, once the store answers.
            listener.OnInitialized(store, store);
        }
    }

    // The unpaid store: its controller, its extensions and Apple's.
    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;

        public ProductCollection products { get; internal set; }

        public void InitiatePurchase(Product product)
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
