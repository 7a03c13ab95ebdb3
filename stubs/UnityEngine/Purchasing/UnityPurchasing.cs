// Stand-in for Unity IAP's store (UnityEngine.Purchasing): UnityPurchasing, the listener and controller interfaces,
// products and results. The store answers unpaid: a purchase fails with PaymentDeclined unless a test approved it first
// with StandardPurchasingModule.ApproveNextPurchase(). Answers come on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    /// <summary>
    /// Unity IAP also has Pending; this stub has only Complete, and the value ProcessPurchase
    /// returns is dropped, so no purchase is ever held as pending.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
    }

    /// <summary>
    /// Unity IAP lists more failure reasons, such as UserCancelled and PurchasingUnavailable; this
    /// stub only ever raises these two.
    /// </summary>
    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined,
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    /// <summary>
    /// Unity's controller also exposes its products and can take a Product or confirm a pending
    /// purchase; this stub offers only the purchase by id.
    /// </summary>
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public class Product
    {
        internal Product(string transactionID)
        {
            this.transactionID = transactionID;
        }

        public string transactionID { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, new HashSet<string>(builder.productIds));
            StoreLoop.Later(() =>
            {
                if (store.productIds.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(store, store);
                }
            });
        }

        private sealed class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;
            internal readonly HashSet<string> productIds;

            internal Store(IStoreListener listener, HashSet<string> productIds)
            {
                this.listener = listener;
                this.productIds = productIds;
            }

            public void InitiatePurchase(string productId)
            {
                bool known = productIds.Contains(productId);
                bool paid = known && StandardPurchasingModule.TakeApproval();
                StoreLoop.Later(() =>
                {
                    if (paid)
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs(new Product("standin-" + Guid.NewGuid().ToString("N"))));
                    }
                    else
                    {
                        listener.OnPurchaseFailed(new Product(null), known ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable);
                    }
                });
            }
        }

        /// <summary>The hidden object whose Update gives the store's answers on a later frame (dropped with a reset scene).</summary>
        private sealed class StoreLoop : MonoBehaviour
        {
            private static readonly Queue<(int frame, Action answer)> answers = new Queue<(int, Action)>();
            private static StoreLoop loop;

            internal static void Later(Action answer)
            {
                if (loop == null)
                {
                    answers.Clear();
                    GameObject go = new GameObject("UnityPurchasing");
                    DontDestroyOnLoad(go);
                    loop = go.AddComponent<StoreLoop>();
                }
                answers.Enqueue((Time.frameCount, answer));
            }

            private void Update()
            {
                while (answers.Count > 0 && answers.Peek().frame < Time.frameCount)
                {
                    answers.Dequeue().answer();
                }
            }
        }
    }
}
