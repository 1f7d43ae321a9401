// Stands in for Unity IAP (UnityEngine.Purchasing): a store whose catalogue (product id, price) is catalogue.tsv beside
// this file. Every purchase fails as not paid; only a test that sets UnityPurchasing.approvePurchases gets it approved.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// These enums hold only the members the game uses, unlike Unity IAP, which has more product
	/// types, failure reasons and results.
	/// </summary>
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { NoProductsAvailable }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		/// <summary>
		/// This is always true in this stub, unlike Unity IAP, where it is the store's answer for
		/// that product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		internal readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();
		public Product WithID(string id) { Product p; return id != null && byId.TryGetValue(id, out p) ? p : null; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly HashSet<string> products = new HashSet<string>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(id); return this; }
	}

	public static class UnityPurchasing
	{
		// a test's switch: when on, the store approves every purchase (off: every purchase fails as not paid)
		public static bool approvePurchases;

		// the builder's products that the store's catalogue sells, later on the frame loop
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Purchasing", "catalogue.tsv")))
			{
				string[] f = line.Split('\t');
				if (line.StartsWith("#") || f.Length < 2 || !builder.products.Contains(f[0])) continue;
				store.products.byId[f[0]] = new Product
				{
					definition = new ProductDefinition { id = f[0] },
					metadata = new ProductMetadata { localizedPriceString = f[1] }
				};
			}
			Player.Post(() =>
			{
				Player.Print("store: " + store.products.byId.Count + " products");
				if (store.products.byId.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else listener.OnInitialized(store, store);
			});
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();
			public Store(IStoreListener listener) { this.listener = listener; }

			public void InitiatePurchase(Product product)
			{
				bool paid = approvePurchases;
				Player.Post(() =>
				{
					if (paid)
					{
						Player.Print("purchase approved: " + product.definition.id + " " + product.metadata.localizedPriceString);
						// The result of ProcessPurchase is ignored here, unlike Unity IAP, where
						// Pending keeps the purchase open until it is confirmed.
						listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
						return;
					}
					Player.Print("purchase failed: " + product.definition.id + " (not paid)");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				});
			}
		}
	}
}
