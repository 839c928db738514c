namespace FenleNix.IAP
{
	/// <summary>
	/// Interface for in-app purchase platform.
	/// </summary>
	public interface IInAppPurchaseManager
	{
		/// <summary>
		/// Indicates if all components is inited and ready for use.
		/// </summary>
		/// <value><c>true</c> if inited; otherwise, <c>false</c>.</value>
		bool Inited { get; }

		/// <summary>
		/// Returns true if purchase proccess is currently active.
		/// </summary>
		/// <value><c>true</c> if purchase in progress; otherwise, <c>false</c>.</value>
		bool PurchaseInProgress { get; }

		/// <summary>
		/// Asynchronously initializes and loads the product list.
		/// </summary>
		/// <returns>The init.</returns>
		/// <param name="publicKey">Public key.</param>
		/// <param name="purchaseListener">Purchase listener.</param>
		ITask Init(string publicKey, IPurchaseListener purchaseListener);

		/// <summary>
		/// Returns full product list. Loaded from store and merged with local values.
		/// </summary>
		/// <returns>The product list.</returns>
		IProduct[] GetProducts();

		/// <summary>
		/// Returns product item based on identifier. Product will be loaded from store and merged with local values.
		/// </summary>
		/// <returns>The product by identifier.</returns>
		/// <param name="productId">Identifier.</param>
		IProduct GetProductById(string productId);

		/// <summary>
		/// Returns the purchased non-consumable products.
		/// </summary>
		/// <returns>The purchased non-consumable products.</returns>
		IProduct[] GetPurchasedNonConsumables();

		/// <summary>
		/// Launchs the purchase flow.
		/// </summary>
		/// <param name="product">Product.</param>
		void LaunchPurchaseFlow(IProduct product);

		/// <summary>
		/// Restores previously made purchases.
		/// </summary>
		/// <param name="listener">Listener.</param>
		void RestorePurchases(IRestorePurchaseListener listener);
	}
}
