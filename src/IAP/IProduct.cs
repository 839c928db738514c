using System.Collections.Generic;

namespace FenleNix.IAP
{
	/// <summary>
	/// Represents an item, that can be purchased via in-app purchases system.
	/// </summary>
	public interface IProduct
	{
		string Identifier { get; }

		string Title { get; }

		string Description { get; }

		/// <summary>
		/// Formatted price as text, alongside the numeric Price and its Currency.
		/// </summary>
		string LocalPrice { get; }

		/// <summary>
		/// Purchased products with this false are the ones GetPurchasedNonConsumables returns.
		/// </summary>
		bool IsConsumable { get; }

		string Currency { get; }

		float Price { get; }

		/// <summary>
		/// Gets any belonging content.
		/// For example asset bundle names to be downloaded.
		/// </summary>
		/// <value>The content.</value>
		IDictionary<string, string> Content { get; }
	}
}
