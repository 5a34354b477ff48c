/*
 * Registers the given products with Unity IAP when constructed and acts as the store's listener.
 * The controller and extensions it needs arrive later in OnInitialized, and until then Purchase
 * and RestorePurchases only log and return. A processed purchase raises HandleSuccessPurchase with
 * the bought product, and the purchase is then reported to the store as complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener
{
    public event Action<Product> HandleSuccessPurchase;

    private IStoreController _controller;
    private IExtensionProvider _extensions;

    public IAPManager(List<IAPProduct> products)
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (IAPProduct product in products)
        {
            builder.AddProduct(product.productId, product.type);
        }

        // Initialization is asynchronous: the store later calls OnInitialized or
        // OnInitializeFailed on this object, so purchases made before that are refused.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized
    {
        // Both are set together in OnInitialized, so they stay null after a failed initialization.
        get { return _controller != null && _extensions != null; }
    }

    public void Purchase(string productId)
    {
        if (!IsInitialized)
        {
            Debug.Log("Purchase " + productId + " failed: the store is not initialized.");
            return;
        }

        // WithID returns null for an id that was not among the products registered in the
        // constructor.
        Product product = _controller.products.WithID(productId);
        if (product == null)
        {
            Debug.Log("Purchase " + productId + " failed: the product is not registered with the store.");
            return;
        }

        _controller.InitiatePurchase(productId);
    }

    public void RestorePurchases()
    {
        if (!IsInitialized)
        {
            Debug.Log("Restore purchases failed: the store is not initialized.");
            return;
        }

        var apple = _extensions.GetExtension<IAppleExtensions>();
        // The callback only logs the outcome; the restored purchases themselves come back through
        // ProcessPurchase.
        apple.RestoreTransactions(result =>
        {
            Debug.Log("Restore purchases finished: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _controller = controller;
        _extensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (HandleSuccessPurchase != null)
        {
            HandleSuccessPurchase(e.purchasedProduct);
        }

        // Complete is returned in every case, so the store does not keep the purchase pending for
        // a later call.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase " + product.definition.id + " failed: " + reason);
    }
}
