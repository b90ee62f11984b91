// Stand-in for Unity IAP (UnityEngine.Purchasing): no store here. Initialize succeeds and every
// purchase is answered unpaid; only a test's own call to ApproveNextPurchase makes the next one go
// through.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The approval flag is static, so it is shared by every controller, and it is cleared after
	/// each purchase attempt, whether that attempt was approved or not.
	/// </summary>
	public enum ProductType
	{
		Consumable,
		NonConsumable,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
	}

	public enum PurchaseFailureReason
	{
		UserCancelled,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
	}

	public sealed class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public sealed class Product
	{
		public ProductDefinition definition { get; internal set; }
	}

	public sealed class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public sealed class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public sealed class ConfigurationBuilder
	{
		internal readonly List<string> products = new List<string>();

		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool approveNext;

		/// <summary>For a test: the next purchase is approved instead of answered unpaid.</summary>
		public static void ApproveNextPurchase() => approveNext = true;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Console.WriteLine("UnityPurchasing.Initialize " + string.Join(" ", builder.products));
			// Unity IAP calls back later, after the store answers, and passes a real extension
			// provider; this stub calls OnInitialized synchronously and passes null extensions.
			listener.OnInitialized(new Controller(listener), null);
		}

		sealed class Controller : IStoreController
		{
			readonly IStoreListener listener;

			public Controller(IStoreListener listener) => this.listener = listener;

			public void InitiatePurchase(string productId)
			{
				var product = new Product { definition = new ProductDefinition { id = productId } };
				Console.WriteLine("IStoreController.InitiatePurchase " + productId + (approveNext ? ": approved" : ": unpaid"));
				if (approveNext) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
				approveNext = false;
			}
		}
	}
}

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}
}
