// Stand-ins for the game's outside packages: TextMeshPro (TMPro), Google Mobile Ads and Unity Ads (ad services:
// showing prints a line), Unity IAP (billing: every purchase answers unpaid; only a test's own call to
// UnityPurchasing.payNextPurchase makes the store pay) and Ferr2D (a terrain asset).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public enum FontStyles { Normal, Bold }

    public class TextMeshProFont : UnityEngine.Object
    {
        public TextMeshProFont(string name) { this.name = name; }
    }

    public class TextMeshPro : Behaviour
    {
        public string text = "";
        public TextMeshProFont font;
        public float fontSize = 10;
        public FontStyles fontStyle;
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public enum AdPosition { Top, TopRight }

    public class AdSize
    {
        private readonly string name;
        private AdSize(string name) { this.name = name; }
        public static readonly AdSize Banner = new AdSize("Banner"), SmartBanner = new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private readonly string description;
        public event EventHandler<EventArgs> OnAdLoaded;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { description = size + " " + position; }
        /// <summary>
        /// LoadAd raises OnAdLoaded at once, within the call, and never fails; the Google Mobile
        /// Ads SDK loads over the network and reports back later, on success or failure.
        /// </summary>
        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
        public void Show() => Debug.Log("Banner ad shown: " + description);
        public void Hide() => Debug.Log("Banner ad hidden");
        public void Destroy() { }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// IsReady always answers true here, while Unity Ads answers true only once an ad has
        /// loaded.
        /// </summary>
        public static bool IsReady() => true;
        public static void Show() => Debug.Log("Video ad shown");
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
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
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool pays;

        // For tests only: the next purchase is paid.
        public static void payNextPurchase() => pays = true;

        /// <summary>
        /// The listener hears OnInitialized at once, inside this call, and never
        /// OnInitializeFailed; Unity IAP initializes asynchronously and can fail.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }
            /// <summary>
            /// Every extension comes back as null here, where Unity IAP returns the store's
            /// extension object.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => default;

            public void InitiatePurchase(Product product)
            {
                if (pays)
                {
                    pays = false;
                    Debug.Log("Store: " + product.definition.id + " paid");
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}

public enum Ferr2DT_TerrainDirection { Top, Left, Right, Bottom, None }

public class Ferr2D_Path : MonoBehaviour
{
    public List<Vector2> pathVerts = new List<Vector2>();

    // Rebuilds the terrain's collider: a box around the path's points.
    public void UpdateDependants(bool fullBuild)
    {
        // Real Ferr2D builds the terrain mesh and a collider that follows the path's shape; this
        // stub fits one box around the points and ignores fullBuild.
        BoxCollider2D box = GetComponent<BoxCollider2D>() ?? gameObject.AddComponent<BoxCollider2D>();
        float minX = pathVerts.Min(p => p.x), maxX = pathVerts.Max(p => p.x), minY = pathVerts.Min(p => p.y), maxY = pathVerts.Max(p => p.y);
        box.size = new Vector2(maxX - minX, maxY - minY);
        box.offset = new Vector2((minX + maxX) / 2, (minY + maxY) / 2);
    }
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public List<Ferr2DT_TerrainDirection> directionOverrides = new List<Ferr2DT_TerrainDirection>();
}
