/*
 * Connects to Unity IAP as the store listener. The constructor starts initialization.
 * OnInitialized keeps the controller and extensions and logs the title, description and price of
 * each product. OnPurchaseClicked starts a purchase through the stored controller, which stays
 * null until initialization succeeds.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace AssemblyCSharp
{
	public class IAP :MonoBehaviour, IStoreListener
	{
		IStoreController controller;
		IExtensionProvider extensions;

		public IAP ()
		{
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            UnityPurchasing.Initialize(this, builder);
        }

		public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;
			getProducts();
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			// Every purchase is reported as Complete at once, with no receipt work here.
			return PurchaseProcessingResult.Complete;

		}

		public void OnPurchaseClicked (string productId)
		{
			controller.InitiatePurchase (productId);
		}

		public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
		{
		}

		public void getProducts()
		{
			foreach (var v in controller.products.all)
			{

				Debug.Log(v.metadata.localizedTitle);
				Debug.Log(v.metadata.localizedDescription);
				Debug.Log(v.metadata.localizedPriceString);

			}
		}



	}
}
