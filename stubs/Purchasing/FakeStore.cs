// Stand-in for the app store behind Unity IAP (UnityEngine.Purchasing). It answers unpaid: every
// purchase fails with PaymentDeclined, unless the host sets PayNextPurchases, after which purchases
// succeed through the listener's ProcessPurchase. Restores are counted and answered at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class FakeStore
    {
        private static readonly List<string> _purchaseRequests = new List<string>();

        /// <summary>Host switch: while true, purchases are paid. Nothing in the game sets it.</summary>
        public static bool PayNextPurchases;

        public static int RestoreRequests { get; private set; }

        /// <summary>The product id of every purchase asked of the store, in order.</summary>
        public static IReadOnlyList<string> PurchaseRequests
        {
            get { return _purchaseRequests; }
        }

        public static void Reset()
        {
            PayNextPurchases = false;
            RestoreRequests = 0;
            _purchaseRequests.Clear();
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            var controller = new StoreController(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                controller.products.Add(new Product(definition));
            }

            listener.OnInitialized(controller, new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener _listener;
            private readonly ProductCollection _products = new ProductCollection();

            public StoreController(IStoreListener listener)
            {
                _listener = listener;
            }

            public ProductCollection products
            {
                get { return _products; }
            }

            public void InitiatePurchase(string productId)
            {
                Product product = _products.WithID(productId);
                if (product == null)
                {
                    _purchaseRequests.Add(productId);
                    _listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)),
                        PurchaseFailureReason.ProductUnavailable);
                    return;
                }

                InitiatePurchase(product);
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    throw new ArgumentNullException("product");
                }

                _purchaseRequests.Add(product.definition.id);
                if (_products.WithID(product.definition.id) == null)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }

                if (!PayNextPurchases)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
            private readonly AppleExtensions _apple = new AppleExtensions();

            public T GetExtension<T>() where T : IStoreExtension
            {
                if (_apple is T extension)
                {
                    return extension;
                }

                return default(T);
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            // The store keeps no record of past payments, so a restore gives nothing back: it is
            // counted and reported as successful.
            public void RestoreTransactions(Action<bool> callback)
            {
                RestoreRequests++;
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
