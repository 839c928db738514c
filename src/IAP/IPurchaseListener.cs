/*
 * Callbacks for one purchase outcome: cancelled, failed with message, failed validation, or
 * succeeded.
 */
namespace FenleNix.IAP
{
	public interface IPurchaseListener
	{
		void OnPurchaseCancelled(IProduct product);

		void OnPurchaseFailed(IProduct product, string errorMessage);

		void OnPurchaseValidationFailed(IProduct product);

		void OnPurchaseSucceeded(IProduct product, IPurchase purchase);
	}
}
