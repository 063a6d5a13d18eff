// Stand-in for the app store's billing service: every purchase comes back unpaid unless a test says otherwise.
using System;

namespace Purchasing {

	public static class Store {

		static bool answerPaid;

		/// <summary>Test-only: makes the following purchases come back paid (true) or unpaid.</summary>
		public static void SetAnswerPaid (bool paid) {
			answerPaid = paid;
		}

		public static void Buy (string productId, Action<bool> paid) {
			Console.WriteLine ("Store: " + productId + (answerPaid ? " paid" : " not paid"));
			paid (answerPaid);
		}
	}
}
