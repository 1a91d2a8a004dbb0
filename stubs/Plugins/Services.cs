// Stand-ins for outside services: Unity Ads (UnityEngine.Advertisements), Unity IAP
// (UnityEngine.Purchasing), Google Play sign-in and achievements, the Android share plug-in
// (SA.Common.Pattern, GooglePlayConnection, GooglePlayManager, AndroidSocialGate), the blood screen
// effect (BleedBehavior), the minimap (MapCanvasController) and the post-processing namespaces.
// None reaches a network. Written from the game's calls; not the services' code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Each service answers inside the call that asks, where the real services answer later through
    /// callbacks or events: an ad reports its result, the store initialises, a purchase resolves
    /// and sign-in connects, all before the call returns.
    /// </summary>
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    /// <summary>An ad is always ready, shows and finishes at once.</summary>
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isSupported => true;
        /// <summary>
        /// The game ID and test mode are ignored, and isInitialized turns true at once, unlike
        /// Unity Ads, which sets it only after its service has answered.
        /// </summary>
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show() => Show(null, null);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + (placementId ?? "default"));
            // The result is always Finished, unlike Unity Ads, which can also report Skipped or
            // Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition { public string id; public ProductType type; }
    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public bool hasReceipt => UnityPurchasing.receipts.Contains(definition.id);
    }
    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product WithID(string id) => list.Find(p => p.definition.id == id);
        public Product[] all => list.ToArray();
    }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }
    public interface IExtensionProvider { }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition { id = id, type = type }); return this; }
    }

    /// <summary>The billing stand-in: initialising succeeds and every purchase answers unpaid. Only a
    /// test's own call to PayNextPurchase makes one purchase pay; a paid non-consumable keeps its
    /// receipt. Engine.Reset clears both.</summary>
    public static class UnityPurchasing
    {
        static bool payNext;
        internal static readonly HashSet<string> receipts = new HashSet<string>();
        public static void PayNextPurchase() { payNext = true; }
        internal static void Reset() { payNext = false; receipts.Clear(); }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            foreach (ProductDefinition d in builder.products) store.products.list.Add(new Product { definition = d });
            // OnInitialized runs inside Initialize, unlike Unity IAP, which calls the listener
            // later, once the store has answered.
            listener.OnInitialized(store, new Extensions());
        }

        class Extensions : IExtensionProvider { }
        class Store : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));
            public void InitiatePurchase(Product product)
            {
                if (product == null) return;
                if (payNext)
                {
                    payNext = false;
                    if (product.definition.type == ProductType.NonConsumable) receipts.Add(product.definition.id);
                    // The value that ProcessPurchase returns is ignored, so Pending has no effect,
                    // unlike Unity IAP, which keeps a pending purchase and delivers it again until
                    // it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : new()
    {
        static T instance;
        public static T Instance => instance == null ? (instance = new T()) : instance;
    }
}

public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED, NETWORK_ERROR, CANCELED }
public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
    public bool IsSuccess => code == GP_ConnectionResultCode.SUCCESS;
}

/// <summary>Sign-in stand-in: connecting reports success at once; there is no account.</summary>
public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public bool IsConnected { get; private set; }
    public void Connect()
    {
        IsConnected = true;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
    }
    /// <summary>Forgets the handlers, as a new start of the program does.</summary>
    public static void ResetForTests() { ActionConnectionResultReceived = null; }
}

public class GPAchievement
{
    public string Id;
    public int CurrentSteps;
}

/// <summary>Achievement steps kept in memory.</summary>
public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    readonly Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
    public void LoadAchievements() { }
    public void ShowAchievementsUI()
    {
        Debug.Log("Achievements UI: " + string.Join(", ", new List<GPAchievement>(achievements.Values).ConvertAll(a => a.Id + "=" + a.CurrentSteps)));
    }
    public GPAchievement GetAchievement(string id) => achievements.TryGetValue(id, out GPAchievement a) ? a : null;
    public void IncrementAchievementById(string id, int steps)
    {
        if (!achievements.TryGetValue(id, out GPAchievement a)) achievements[id] = a = new GPAchievement { Id = id };
        a.CurrentSteps += steps;
    }
    public void ResetAllAchievements() => achievements.Clear();
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, string subject = "") =>
        Debug.Log("Share intent: " + caption + " | " + message);
    public static void StartShareIntent(string caption, string message, Texture2D texture, string subject = "") =>
        Debug.Log("Share intent: " + caption + " | " + message + " | image " + (texture != null ? texture.width + "x" + texture.height : "none"));
}

/// <summary>Blood screen effect: keeps the amount; nothing is drawn.</summary>
public class BleedBehavior : MonoBehaviour
{
    public static float BloodAmount;
    public bool autoFadeOut = true;
}

/// <summary>Minimap: keeps the player it follows; nothing is drawn.</summary>
public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

namespace P3D { /// <summary>Marks the namespace, which the scripts only name in a using line.</summary>
    public static class P3DNamespace { } }
namespace XPostProcessing { /// <summary>Marks the namespace, which the scripts only name in a using line.</summary>
    public static class XPostProcessingNamespace { } }
