/*
 * Wraps an Android Java purchase object behind ICustomInAppPurchase, forwarding each call to a
 * same-named Java method.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Android
{
	internal class CustomInAppPurchase : ICustomInAppPurchase
	{
		private AndroidJavaObject purchase;

		public CustomInAppPurchase(AndroidJavaObject purchase)
		{
			this.purchase = purchase;
		}

		public string ProductId
		{
			get { return purchase.Call<string>("getProductId"); }
		}

		public void RecordResolution(PurchaseResolutionType resolution)
		{
			// The enum crosses to Java as its integer value.
			purchase.Call("recordResolution", (int)resolution);
		}
	}
}
