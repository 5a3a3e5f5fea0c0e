using Billing;

/// <summary>
/// Buys coin packs through the app store and hands each answer to the GameManager.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager>
{
	public void PurchasePackage(string productId)
	{
		StorePurchase purchase = BillingStore.Purchase(productId);
		GameManager.Instance.PurchaseProductResult(productId, purchase.paid, false, purchase.data, purchase.signature, null);
	}

	/// <summary>
	/// Each purchase the store restores is credited as a new one.
	/// </summary>
	public void RestoreCompletedTransactions()
	{
		foreach (StorePurchase purchase in BillingStore.Restore())
			GameManager.Instance.PurchaseProductResult(purchase.productId, true, false, purchase.data, purchase.signature, null);
	}
}
