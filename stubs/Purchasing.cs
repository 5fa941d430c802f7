// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store with no network that answers unpaid unless a test approves.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    /// <summary>
    /// Unity IAP also has Pending, for purchases the game completes later; here Complete is the
    /// only result.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }

        /// <summary>
        /// storeSpecificId is dropped, whereas Unity IAP keeps it as the definition's
        /// storeSpecificId.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    /// <summary>Prices as the store reports them; this store has no catalogue, so they are empty.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; } = 0;
        public string localizedPriceString { get; } = string.Empty;
        public string isoCurrencyCode { get; } = string.Empty;
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    /// <summary>Store-specific extensions; the game asks for none.</summary>
    public interface IExtensionProvider
    {
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored; in Unity IAP it supplies the store that the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProducts(IEnumerable<ProductDefinition> products)
        {
            Products.AddRange(products);
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// False (the default): every purchase is declined (PaymentDeclined). A test sets it to true to
        /// have the store take the payment: ProcessPurchase runs and the product holds a receipt.
        /// </summary>
        public static bool ApprovePurchases = false;

        // The store account: non-consumables bought in this process, owned again at the next initialization.
        internal static readonly HashSet<string> Owned = new HashSet<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreController(listener, builder.Products);
            Engine.Later(store.answerInitialize);
        }
    }

    /// <summary>Answers the listener a frame after each request, as a store does.</summary>
    internal class StoreController : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener Listener;
        private int Transactions = 0;

        public ProductCollection products { get; }

        public StoreController(IStoreListener listener, List<ProductDefinition> definitions)
        {
            Listener = listener;
            var all = new Product[definitions.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = new Product(definitions[i]);
            }
            products = new ProductCollection(all);
        }

        public void answerInitialize()
        {
            if (products.all.Length == 0)
            {
                Listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            foreach (Product p in products.all)
            {
                if (UnityPurchasing.Owned.Contains(p.definition.id))
                {
                    p.receipt = receipt(p);
                }
            }
            Listener.OnInitialized(this, this);
        }

        public void InitiatePurchase(string productId)
        {
            Product product = Array.Find(products.all, p => p.definition.id == productId);
            if (product == null)
            {
                Debug.LogError("Unable to purchase unknown product " + productId);
                var unknown = new Product(new ProductDefinition(productId, productId, ProductType.Consumable));
                Engine.Later(() => Listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            Engine.Later(() => answerPurchase(product));
        }

        private void answerPurchase(Product product)
        {
            if (!UnityPurchasing.ApprovePurchases)
            {
                Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = receipt(product);
            if (product.definition.type == ProductType.NonConsumable)
            {
                UnityPurchasing.Owned.Add(product.definition.id);
            }
            if (Listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete
                && product.definition.type == ProductType.Consumable)
            {
                // A consumed purchase no longer holds a receipt.
                product.receipt = null;
            }
        }

        private string receipt(Product product)
        {
            Transactions++;
            return "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.definition.id + "." + Transactions + "\",\"Payload\":\"\"}";
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>Receipt validation; the game imports the namespace but validates nothing.</summary>
    public interface IPurchaseReceipt
    {
    }
}
