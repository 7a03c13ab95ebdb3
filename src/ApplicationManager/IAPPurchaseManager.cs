/*
 * Connects the app to Unity IAP. Init registers every valid product from the default product
 * catalog, adding per-store IDs when the catalog lists them, and starts initialization with this
 * object as the store listener. Callers pass a success callback and a failure callback to
 * Initialize or InitiatePurchase. Both are kept in two shared fields, so each call replaces the
 * previous pair. Unity IAP later reports back through the IStoreListener methods, which store the
 * controller on initialization and invoke whichever pair is current. InitiatePurchase needs the
 * controller that OnInitialized stores.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ApplicationManager
{
    /// <summary>
    /// PurchaseingDemo: 实现了IAP的App应该继承IStoreListener.
    /// </summary>
    public class IAPPurchaseManager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set only in OnInitialized; InitiatePurchase dereferences it, so purchases can start only
        /// after initialization has succeeded.
        /// </summary>
        private IStoreController controller;   // Unity IAP 主要对象

        // 购买成功的事件
        private Action successAction;

        // 购买失败的事件
        private Action failedAction;

        /// <summary>
        /// Initialze Unity IAP 
        /// </summary>
        public void Init()
        {
            //  创建一个builder对象时，传入希望提供商品的应用商店，principlesvr加载StandardPurchasingModule应用商店、应用的应用商店、应用的包名（非必选参数默认获取包名）
            StandardPurchasingModule standardPmodel = StandardPurchasingModule.Instance();
            // Selects the standard-user dialog style of the simulated store that Unity IAP uses
            // when no real store is present, as in the editor.
            standardPmodel.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(standardPmodel);

            // 加载商品列表，动态去追加（在Unity IAP目录中指定商品）
            ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();

            //添加Google Play商店的产品，需要填写IDs
            foreach (ProductCatalogItem item in catalog.allValidProducts)
            {
                Debug.Log("produceid == "+item.id);
                // A product with store-specific IDs gets a map from each store name to its ID;
                // otherwise its catalog id is used as the product id for every store.
                if (item.allStoreIDs.Count > 0)
                {
                    IDs iDs = new IDs();
                    foreach (StoreID currentStore in item.allStoreIDs)
                    {
                        iDs.Add(currentStore.id, currentStore.store);
                    }
                    builder.AddProduct(item.id, item.type, iDs);
                }
                else
                {
                    builder.AddProduct(item.id, item.type);
                }
            }
            
            //开始加载Unity IAP的产品列表，需要传入IStoreListener的实现类
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// 初始化iAP内购工作
        /// </summary>
        /// <param name="productId">内购产品Id</param>
        public void Initialize(string productId, Action success, Action failed)
        {
            // Stores the callbacks for later store events and calls success at once, without
            // contacting the store; productId is not read.
            successAction = success;
            failedAction = failed;
            Debug.Log("PurchaseTest---------------------start instance purchas");
            successAction();
        }
        /// <summary>
        /// 支付内购
        /// </summary>
        /// <param name="productId">内购产品Id</param>
        public void InitiatePurchase(string productId, Action success, Action failed)
        {
            // Replacing the shared callbacks sends the results of any earlier pending request to
            // this new pair instead.
            successAction = success;
            failedAction = failed;
            Debug.Log("PurchaseTestproductid ==" + productId);
            //传入需要购买的物品的Id，该Id必须是你加载时设置的Product列表中的Id（一般是应用对应应用商店的唯一标识）
            if (controller == null)
            {
                Debug.Log("PurchaseTestcontroller is null");
            }
            // The outcome arrives later in ProcessPurchase or OnPurchaseFailed, not as a return
            // value.
            controller.InitiatePurchase(productId);
        }
        /// <summary>
        /// Unity IAP 对象初始化成功, 
        /// </summary>
        /// <param name="controller">Unity IAP控制器</param>
        /// <param name="extensions">Unity IAP扩展接口，现支持亚马逊，facebook，苹果.</param>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("PurchaseTestOnInitialized success");
            if (controller == null)
            {
                Debug.Log("PurchaseTestoninitialized controller is null");
            }
            // Stored even when null, after logging; later purchases rely on this field.
            this.controller = controller;
            if (successAction == null)
                return;
            successAction();
        }

        /// <summary>
        /// Unity IAP 对象初始化失败
        /// </summary>
        /// <param name="error">初始化失败的原因</param>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("PurchaseTestOnInitialized failled  " + error);
            if (failedAction == null)
                return;
            // The failure reason is only logged, because the callback takes no arguments.
            failedAction();
        }

        /// <summary>
        /// 购买失败
        /// </summary>
        /// <param name="i">失败的产品</param>
        /// <param name="p">购买失败的原因</param>
        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            Debug.Log("OnPurchaseFailed  ");
            if (failedAction == null)
                return;
            // This is the same callback used for initialization failure, so the callback alone
            // does not tell the caller which stage failed.
            failedAction();
        }

        /// <summary>
        /// 购买成功
        /// </summary>
        /// <param name="e">苹果回收据结果结果</param>
        /// <returns></returns>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("ProcessPurchase  " + e);
            if (successAction == null)
                return PurchaseProcessingResult.Complete;
            successAction();
            // Complete tells Unity IAP the purchase needs no further confirmation, so it is not
            // delivered again as pending; it is returned whether or not a callback is set.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Runs the same success callback as ProcessPurchase for a product passed in directly; it
        /// is not part of IStoreListener.
        /// </summary>
        public void OnPurchaseComplete(Product item)
        {
            if (successAction == null)
            {
                return;
            }
            successAction();
        }
    }
}
