/*
 * Sets up Unity IAP with four consumable coin packs and five non-consumable products. Each
 * purchase the store completes, and each owned non-consumable restored, is routed to a GUIManager
 * BuySuccess_ method. The store controller lives in a static field that only OnInitialized fills.
 * Until it is set, every Buy_ or restore call just logs, and once it is set, a new Purchaser skips
 * initializing. A Buy_ call only starts a purchase; the result arrives later through
 * ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: each Buy_ method asks the store for its product, and a completed purchase is
/// granted through the matching GUIManager.BuySuccess_ method.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;

    public const string coinPack1 = "coinpack1";
    public const string coinPack2 = "coinpack2";
    public const string coinPack3 = "coinpack3";
    public const string coinPack4 = "coinpack4";
    public const string sniperGun3 = "snipergun3";
    public const string sniperGun4 = "snipergun4";
    public const string survivalGun2 = "survivalgun2";
    public const string deal1 = "deal1";
    public const string deal2 = "deal2";

    /// <summary>
    /// Static, so it outlives this component and is shared by any later Purchaser.
    /// </summary>
    static IStoreController storeController;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Consumables can be bought again and again. Non-consumables are owned once, and the store
        // keeps a receipt for them, which RestorePurchases reads.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(coinPack1, ProductType.Consumable);
        builder.AddProduct(coinPack2, ProductType.Consumable);
        builder.AddProduct(coinPack3, ProductType.Consumable);
        builder.AddProduct(coinPack4, ProductType.Consumable);
        builder.AddProduct(sniperGun3, ProductType.NonConsumable);
        builder.AddProduct(sniperGun4, ProductType.NonConsumable);
        builder.AddProduct(survivalGun2, ProductType.NonConsumable);
        builder.AddProduct(deal1, ProductType.NonConsumable);
        builder.AddProduct(deal2, ProductType.NonConsumable);
        // Initialization is asynchronous: it ends in OnInitialized or OnInitializeFailed, and
        // storeController stays null until the first of these succeeds.
        UnityPurchasing.Initialize(this, builder);
    }

    public void Buy_CoinPack1() { BuyProductID(coinPack1); }
    public void Buy_CoinPack2() { BuyProductID(coinPack2); }
    public void Buy_CoinPack3() { BuyProductID(coinPack3); }
    public void Buy_CoinPack4() { BuyProductID(coinPack4); }
    /// <summary>
    /// The method names and product ids differ here: SniperGun1 asks for snipergun3, SniperGun2 for
    /// snipergun4 and SurvivalGun1 for survivalgun2.
    /// </summary>
    public void Buy_SniperGun1() { BuyProductID(sniperGun3); }
    public void Buy_SniperGun2() { BuyProductID(sniperGun4); }
    public void Buy_SurvivalGun1() { BuyProductID(survivalGun2); }
    public void Buy_Deal1() { BuyProductID(deal1); }
    public void Buy_Deal2() { BuyProductID(deal2); }

    void BuyProductID(string productId)
    {
        if (storeController == null)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }

        Product product = storeController.products.WithID(productId);
        // WithID gives null for an id that was not registered with the builder.
        if (product != null && product.availableToPurchase)
        {
            Debug.Log("Purchasing product: " + productId);
            // Only starts the purchase; a grant happens later, when the store calls
            // ProcessPurchase.
            storeController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
    }

    /// <summary>
    /// Grants again the non-consumables that the store holds a receipt for.
    /// </summary>
    public void RestorePurchases()
    {
        if (storeController == null)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        int restored = 0;
        foreach (Product product in storeController.products.all)
        {
            // Consumables are never restored, and only products with a receipt are granted again.
            if (product.definition.type == ProductType.NonConsumable && product.hasReceipt)
            {
                // Restoring runs the same GUIManager code as a new purchase of that product.
                Grant(product.definition.id);
                restored++;
            }
        }
        Debug.Log("RestorePurchases: " + restored + " restored");
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // From here on, Buy_ and RestorePurchases reach the store.
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // storeController stays null, so a later Purchaser's Start tries again;
        // InitializePurchasing can also be called directly.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (!Grant(args.purchasedProduct.definition.id))
        {
            Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + args.purchasedProduct.definition.id);
        }
        // Complete tells Unity IAP the purchase has been handled, even when Grant did not
        // recognise the id, so the store does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    bool Grant(string productId)
    {
        // GUIManager.instance must exist by the time the store delivers a purchase.
        GUIManager gui = GUIManager.instance;
        // Ids are matched exactly and case-sensitively, so "CoinPack1" matches nothing and returns
        // false.
        if (String.Equals(productId, coinPack1, StringComparison.Ordinal)) gui.BuySuccess_CoinPack1();
        else if (String.Equals(productId, coinPack2, StringComparison.Ordinal)) gui.BuySuccess_CoinPack2();
        else if (String.Equals(productId, coinPack3, StringComparison.Ordinal)) gui.BuySuccess_CoinPack3();
        else if (String.Equals(productId, coinPack4, StringComparison.Ordinal)) gui.BuySuccess_CoinPack4();
        else if (String.Equals(productId, sniperGun3, StringComparison.Ordinal)) gui.BuySuccess_SniperGun3();
        else if (String.Equals(productId, sniperGun4, StringComparison.Ordinal)) gui.BuySuccess_SniperGun4();
        else if (String.Equals(productId, survivalGun2, StringComparison.Ordinal)) gui.BuySuccess_SurvivalGun2();
        else if (String.Equals(productId, deal1, StringComparison.Ordinal)) gui.BuySuccess_Deal1();
        else if (String.Equals(productId, deal2, StringComparison.Ordinal)) gui.BuySuccess_Deal2();
        else return false;
        // The log reads ProcessPurchase even when the grant comes from RestorePurchases.
        Debug.Log("ProcessPurchase: PASS. Product: " + productId);
        return true;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
    }
}
