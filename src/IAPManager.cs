/*
 * Registers two products with Unity IAP, starts purchases on request and applies completed ones to
 * the saved game state. Start begins initialization while the static store controller is still
 * null, and OnInitialized later stores the controller and extension provider. Buy and restore
 * calls check both and only log if either is missing. ProcessPurchase adds skips or sets premium
 * through GameManager, then calls into the scene's MenuWindow or MapScene.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a later IAPManager in another scene sees an existing store session and Start
    /// skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    public static string PRODUCT_PREMIUM = "premium";
    public string PRODUCT_SKIP_10 = "skip10";
    /// <summary>
    /// Each Awake overwrites this with the newest instance.
    /// </summary>
    public static IAPManager Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // The skip pack is consumable so it can be bought repeatedly, while premium is
        // non-consumable, a one-time entitlement. Initialization is asynchronous and reports back
        // through OnInitialized or OnInitializeFailed.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_SKIP_10, ProductType.Consumable);
        builder.AddProduct(PRODUCT_PREMIUM, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void buySkip10()
    {
        BuyProductID(PRODUCT_SKIP_10);
    }

    public void buyPremium()
    {
        BuyProductID(PRODUCT_PREMIUM);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an id that was never registered. The purchase outcome arrives
            // later in ProcessPurchase or OnPurchaseFailed.
            Product product = m_StoreController.products.WithID(productId);


            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring goes only through the Apple extension on iOS and macOS. Restored items come
        // back through ProcessPurchase; the callback here only logs the result.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison matches ids exactly. A skip purchase adds 10 to the stored count, so
        // the default of 2 becomes 12.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SKIP_10, StringComparison.Ordinal))
        {
            GameManager.getInstance.saveSkipLevelCount(10);
            FindObjectOfType<MenuWindow>().prepareSkipText();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_PREMIUM, StringComparison.Ordinal))
        {
            GameManager.getInstance.savePremiumUnlocked();
            FindObjectOfType<MapScene>().purchasePremium();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",
                args.purchasedProduct.definition.id));
        }

        // Complete tells the store the purchase is handled, so it is not delivered again, even for
        // an unrecognized id.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
