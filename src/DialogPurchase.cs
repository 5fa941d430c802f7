using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Asks the store for one item once shown; the reward runs only when the store reports success.
/// </summary>
public class DialogPurchase : axUIDialog
{
    public TextMesh Title;
    public TextMesh Message;

    string StoreId;
    com.Action Reward;

    public void setPurchaseItem(string storeId, com.Action reward)
    {
        StoreId = storeId;
        Reward = reward;
    }

    public void reportTransactionSuccess()
    {
        if (Reward != null)
            Reward();
        Reward = null;
        App.saveSettings();
        SCom.go.sound.ActionSuccess.play();
        showMessage("Purchase complete. Thank you!");
    }

    public void reportTransactionFailure(PurchaseFailureReason reason)
    {
        SCom.go.sound.ActionError.play();
        showMessage("Purchase failed: " + reason);
    }

    void showMessage(string text)
    {
        Message.text = text;
        Debug.Log("Purchase: " + text);
    }

    protected override void onShow()
    {
        Title.text = SGame.go.inventory.BonusIndex.itemWithId(StoreId).Name;
        Message.text = "Connecting to the store...";
    }

    /// <summary>
    /// The store's answer reaches this dialog only while it is ready, so the purchase starts once
    /// the dialog is fully shown.
    /// </summary>
    protected override void onShowOver()
    {
        IAPStore.purchaseItem(StoreId);
    }
}
