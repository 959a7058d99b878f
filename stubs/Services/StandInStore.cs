// Stand-in for the store behind Unity IAP (billing): it declines every purchase unless a test's own call lets the next one through.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    /// <summary>
    /// The store the stand-in UnityPurchasing hands to the listener. It answers unpaid; only a
    /// test may set AllowNextPurchase, and a product it let through is owned until the next
    /// launch's reset.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool AllowNextPurchase;

        private static readonly HashSet<string> owned = new HashSet<string>();
        private readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection { all = definitions.ConvertAll(d => new Product { definition = d }).ToArray() };
        }

        public void InitiatePurchase(Product product)
        {
            if (owned.Contains(product.definition.id))
            {
                Console.WriteLine("[Store] " + product.definition.id + " is already owned");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.DuplicateTransaction);
            }
            else if (!AllowNextPurchase)
            {
                Console.WriteLine("[Store] purchase of " + product.definition.id + " declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            else
            {
                AllowNextPurchase = false;
                owned.Add(product.definition.id);
                string transaction = Guid.NewGuid().ToString("N");
                // Google Play's payload is JSON with the purchase and its signature; the App
                // Store's is the base64 receipt itself.
                bool apple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
                string payload = apple ? Convert.ToBase64String(Guid.NewGuid().ToByteArray()) : JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    { "json", JsonSerializer.Serialize(new Dictionary<string, string> { { "productId", product.definition.storeSpecificId }, { "orderId", transaction } }) },
                    { "signature", Convert.ToBase64String(Guid.NewGuid().ToByteArray()) }
                });
                product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", apple ? "AppleAppStore" : "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } });
                Console.WriteLine("[Store] " + product.definition.id + " purchased");
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[Store] transactions restored");
            callback(true);
        }

        internal static void Forget()
        {
            AllowNextPurchase = false;
            owned.Clear();
        }
    }
}
