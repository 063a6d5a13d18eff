using System;

namespace MineTo {

	/// <summary>
	/// Sells the three light packs through the store; onPurchaseComplete gets the pack's index once
	/// it is paid.
	/// </summary>
	public class Purchaser {

		public static readonly Purchaser instance = new Purchaser ();

		public static string[] kPrices = { "$0.99", "$4.99", "$19.99" };
		static readonly string[] kProducts = { "lights_1000", "lights_10000", "lights_50000" };

		public Action<int> onPurchaseComplete;

		public static void BuyProduct (int index) {
			Purchasing.Store.Buy (kProducts [index], delegate(bool paid) {
				if (paid && instance.onPurchaseComplete != null)
					instance.onPurchaseComplete (index);
			});
		}
	}
}
