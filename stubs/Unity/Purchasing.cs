// Stand-in for the app store of Unity's in-app purchasing (UnityEngine.Purchasing), which can't be had here: only the
// members that the game and the start call. Every purchase answers unpaid (PaymentDeclined); only a test's own call
// sets UnityPurchasing.odemeYapildi, and then a purchase hands on its product with a receipt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }
	public enum ProductType { Subscription }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedTitle, localizedDescription, localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public string receipt;
	}

	public class ProductCollection
	{
		public Product[] all;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal List<Product> urunler = new List<Product>();

		/// <summary>
		/// The module is ignored here, and AddProduct drops the product type, so every product acts
		/// alike; Unity's builder keeps both.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			urunler.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static bool odemeYapildi;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Calls OnInitialized before returning, with null extensions; Unity's Initialize
			// finishes asynchronously and gives the listener a real extension provider.
			listener.OnInitialized(new magaza { dinleyici = listener, products = new ProductCollection { all = builder.urunler.ToArray() } }, null);
		}
	}

	class magaza : IStoreController
	{
		internal IStoreListener dinleyici;
		public ProductCollection products { get; internal set; }

		public void InitiatePurchase(string productId)
		{
			Product urun = products.all.First(p => p.definition.id == productId);
			if (!UnityPurchasing.odemeYapildi)
			{
				dinleyici.OnPurchaseFailed(urun, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			urun.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + Guid.NewGuid() + "\"}";
			dinleyici.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = urun });
		}
	}
}
