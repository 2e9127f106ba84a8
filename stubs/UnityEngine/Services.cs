// Stand-in for Unity Ads (UnityEngine.Advertisements) and Unity In-App Purchasing (UnityEngine.Purchasing): no video
// is played and no store is reached. Ads answer with the result the host's `ad` setting holds; every purchase is
// answered unpaid, unless a test's own call approves the next one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        /// <summary>The result every shown video reports; the host's `ad` command sets it.</summary>
        public static ShowResult result = ShowResult.Finished;
        public static void Initialize(string gameId) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[Ad] " + (placementId ?? "video") + ": " + result);
            ShowResult r = result;
            if (options?.resultCallback != null) ended.Add(() => options.resultCallback(r));
        }
        /// <summary>As after a video, the result comes at the end of the frame that showed it, not inside Show.</summary>
        private static readonly List<Action> ended = new List<Action>();
        internal static void endOfFrame()
        {
            List<Action> now = new List<Action>(ended);
            ended.Clear();
            foreach (Action a in now) try { a(); } catch (Exception ex) { Debug.LogException(ex); }
        }
        internal static void reset() { isInitialized = false; result = ShowResult.Finished; ended.Clear(); }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    /// <summary>The per-store ids; no store is reached, so none is kept.</summary>
    public class IDs : IEnumerable
    {
        public void Add(string id, params string[] stores) { }
        IEnumerator IEnumerable.GetEnumerator() { yield break; }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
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
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public interface IPurchasingModule { }
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    /// <summary>No store: products have no price, and a purchase is declined unless a test approved it.</summary>
    public static class UnityPurchasing
    {
        private static bool approveNext;

        /// <summary>For a test's own use only: the next purchase is approved and ProcessPurchase runs.</summary>
        public static void approveNextPurchaseForTest() => approveNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener);
            foreach (ProductDefinition d in builder.products) store.products.list.Add(new Product { definition = d });
            listener.OnInitialized(store, store);
        }

        private class StandInStore : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public StandInStore(IStoreListener listener) { this.listener = listener; }
            public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));
            public void InitiatePurchase(Product product)
            {
                if (product == null) { listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable); return; }
                bool approved = approveNext;
                approveNext = false;
                Console.WriteLine("[Purchase] " + product.definition.id + ": " + (approved ? "approved by the test" : "declined"));
                if (approved) listener.ProcessPurchase(new PurchaseEventArgs(product) { });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            public T GetExtension<T>() where T : IStoreExtension => default;
        }
    }
}

// The game only names this namespace in a using; a namespace without a type would not reach another assembly.
namespace UnityEngine.Purchasing.Security
{
    internal class Namespace { }
}
