/*
 * Callbacks reporting each restored product, then success or failure of restoring.
 */
namespace FenleNix.IAP
{
	public interface IRestorePurchaseListener
	{
		void OnPurchaseRestored(IProduct product);

		void OnRestoreFinishedSuccessfully();

		void OnRestoreFailed(string errorMessage);
	}
}
