using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;
using GameAnalyticsSDK;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// The field names must match the receipt's JSON keys, since JsonUtility maps public fields by
    /// name.
    /// </summary>
    public class Receipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;

        public Receipt()
        {
            Store = TransactionID = Payload = string.Empty;
        }

        public Receipt(string store, string transactionID, string payload)
        {
            Store = store;
            TransactionID = transactionID;
            Payload = payload;
        }
    }

    /// <summary>
    /// Holds the Google Play payload read from Receipt.Payload. Its lower-case names match that
    /// payload's keys.
    /// </summary>
    public class PayloadAndroid
    {
        public string json;
        public string signature;

        public PayloadAndroid()
        {
            json = signature = string.Empty;
        }

        public PayloadAndroid(string _json, string _signature)
        {
            json = _json;
            signature = _signature;
        }
    }
    public class ControllerPurchase : MonoBehaviour, IStoreListener
    {

        /// <summary>
        /// Created in Awake when the inspector leaves them null, so Invoke always has a target.
        /// </summary>
        public PurchaseCompleteEvent OnPruchaseComplete;
        public RestorePurchaseCompleteEvent OnRestorePruchaseComplete;

        public GameObject RestoreFeedbackPanel;
        public Text RestoreFeedbackText;
        public GameObject AlreadyPurchasedFeedback;

        /// <summary>
        /// These are static, so a later instance of this component reuses the store connection
        /// instead of initializing again.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        /// <summary>
        /// This same ID is registered in InitializePurchasing and compared in OnInitialized and
        /// ProcessPurchase.
        /// </summary>
        public static string kProductIDNonConsumable = "psp_iap_noads";

        /// <summary>
        /// Static and not persisted here. It is set from an existing receipt in OnInitialized or by
        /// a completed purchase.
        /// </summary>
        public static bool IsPurchased;
        void Awake()
        {
            if (OnPruchaseComplete == null)
                OnPruchaseComplete = new PurchaseCompleteEvent();

            if (OnRestorePruchaseComplete == null)
                OnRestorePruchaseComplete = new RestorePurchaseCompleteEvent();
        }
        void Start()
        {
            // The restore panel starts shrunk to nothing and appears only through Expand.
            RestoreFeedbackPanel.transform.localScale = Vector3.zero;
            // If we haven't set up the Unity Purchasing reference

            if (m_StoreController == null)
            {
                InitializePurchasing();

            }

           
        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add the non-consumable product to sell / restore by way of its identifier.
            builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyNonConsumable()
        {
            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDNonConsumable);
        }

        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("____________________Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("____________________BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("____________________BuyProductID FAIL. Not initialized.");
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("____________________RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("____________________RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("____________________RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                    if (result)
                    {
                        RestoreFeedbackText.text = "Restore IAP process was successful.";
                        Expand(RestoreFeedbackPanel);
                        // Collapse waits 2 s before shrinking, so after the 0.3 s expansion the
                        // message stays fully shown for about 1.7 s.
                        IEnumerator e = Collapse(RestoreFeedbackPanel);
                        StartCoroutine(e);
                    }
                    else
                    {
                        RestoreFeedbackText.text = "Restore IAP process failed.";
                        Expand(RestoreFeedbackPanel);
                        IEnumerator e = Collapse(RestoreFeedbackPanel);
                        StartCoroutine(e);
                    }

                    // Fires whether or not the restore succeeded.
                    if (OnRestorePruchaseComplete != null)
                        OnRestorePruchaseComplete.Invoke();
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("____________________RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        public void Expand(GameObject ga)
        {
            iTween.ScaleTo(ga, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
        }

        /// <summary>
        /// Must run as a coroutine. It keeps the panel up for 2 s, then shrinks it over 0.2 s.
        /// </summary>
        public IEnumerator Collapse(GameObject ga)
        {
            yield return new WaitForSeconds(2f);
            iTween.ScaleTo(ga, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));

        }
        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // A receipt on this product marks it owned at startup without a new purchase flow.
            for (int i = 0; i < m_StoreController.products.all.Length; i++)
            {
                if (m_StoreController.products.all[i].definition.id == kProductIDNonConsumable && m_StoreController.products.all[i].hasReceipt)
                {
                    IsPurchased = true;
                }
            }
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("____________________OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Returns Complete in both branches, so the store does not deliver this purchase again at
        /// the next launch.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A non-consumable product has been purchased by this user.
            Debug.Log("____________________ProcessPurchase called....." + args.purchasedProduct);
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("____________________ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                IsPurchased = true;

                if (OnPruchaseComplete != null)
                    OnPruchaseComplete.Invoke();

                Product purchasedProduct = m_StoreController.products.WithID(kProductIDNonConsumable);
                string receipt = purchasedProduct.receipt;
                string currecncyCode = purchasedProduct.metadata.isoCurrencyCode;
                // The price is given in minor units and truncated: 0.99 gives 99, and 1.999 gives
                // 199.
                int amount = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                // Deserialize; only a Google Play receipt holds the Android payload the event reads.
                Receipt receiptAndroid = JsonUtility.FromJson<Receipt>(receipt);
                if (receiptAndroid.Store == "GooglePlay")
                {
                    // Payload is parsed a second time because it is a JSON string nested inside
                    // the receipt.
                    PayloadAndroid payload = JsonUtility.FromJson<PayloadAndroid>(receiptAndroid.Payload);

                    GameAnalytics.NewBusinessEventGooglePlay(currecncyCode, amount, "my_item_type", kProductIDNonConsumable, "my_cart_type", payload.json, payload.signature);
                }
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                Debug.Log(string.Format("____________________ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch.
            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("____________________OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            // Only a duplicate transaction gets on-screen feedback; every other failure is just
            // logged.
            if (failureReason == PurchaseFailureReason.DuplicateTransaction)
            {
                Expand(AlreadyPurchasedFeedback);
                IEnumerator ie = Collapse(AlreadyPurchasedFeedback);
                StartCoroutine(ie);
            }
        }
    }
}
