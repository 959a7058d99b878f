// Stand-in for Unity IAP's ProductDefinition, ProductMetadata, Product, ProductCollection and PurchaseEventArgs.
using System;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Every product reports the same price and currency; Unity IAP reads them from the store.
        /// </summary>
        public string isoCurrencyCode = "USD";
        public decimal localizedPrice = 1.99m;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string receipt;

        public bool hasReceipt
        {
            get { return receipt != null; }
        }
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }
}
