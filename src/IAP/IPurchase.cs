/*
 * A completed purchase record: order and product identifiers, price, currency.
 */
namespace FenleNix.IAP
{
	public interface IPurchase
	{
		string OrderId { get; }

		string ProductId { get; }

		float Price { get; }

		string Currency { get; }
	}
}
