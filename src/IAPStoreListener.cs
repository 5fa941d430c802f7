/*
 * Adapts Unity IAP's IStoreListener callbacks to four delegates given at construction. It keeps
 * the controller and extension provider that the store hands over on success, so IAPStore can
 * reach them. Its own loading, loaded and failed flags follow the outcome of initialization, and
 * purchase results are passed on by product id only.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPStoreListener : IStoreListener
{
    public delegate void TransactionSucceeded(string productId);
    public delegate void TransactionFailed(string productId, PurchaseFailureReason reason);
    private com.Action ActionInitSuccess;
    private com.Action ActionInitFail;
    private TransactionSucceeded TransactionSucceededAction;
    private TransactionFailed TransactionFailedAction;

    private IStoreController Controller;
    private IExtensionProvider Extensions;

    private bool Loading;
    private bool Loaded;
    private bool Failed;
    /// <summary>
    /// Any of the four callbacks may be null, because every call site checks for null before
    /// invoking.
    /// </summary>
    public IAPStoreListener(com.Action onInitSuccess, com.Action onInitFail, TransactionSucceeded onTransactionSuccess, TransactionFailed onTransactionFailure)
    {
        ActionInitSuccess = onInitSuccess;
        ActionInitFail = onInitFail;
        TransactionSucceededAction = onTransactionSuccess;
        TransactionFailedAction = onTransactionFailure;

        Loading = true;
        Loaded = false;
        Failed = false;
    }
    public bool loading()
    {
        return Loading;
    }
    public bool loaded()
    {
        return Loaded;
    }
    public bool failed()
    {
        return Failed;
    }
    public IStoreController controller()
    {
        return Controller;
    }
    public IExtensionProvider extensions()
    {
        return Extensions;
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Controller stays null until this runs, which is how IAPStore.purchaseItem tells whether
        // the store is ready.
        Controller = controller;
        Extensions = extensions;
        Loading = false;
        Loaded = true;
        if (ActionInitSuccess != null)
        {
            ActionInitSuccess();
        }
    }
    /// <summary>
    /// The failure reason is not passed on, so callers learn only that initialization failed;
    /// Loaded stays false.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Loading = false;
        Failed = true;
        if (ActionInitFail != null)
        {
            ActionInitFail();
        }
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (TransactionSucceededAction != null)
        {
            TransactionSucceededAction(e.purchasedProduct.definition.id);
        }
        // Returning Complete tells Unity IAP that the purchase is finished as soon as the success
        // callback returns, rather than leaving it pending.
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        if (TransactionFailedAction != null)
        {
            TransactionFailedAction(product.definition.id, reason);
        }
    }
}
