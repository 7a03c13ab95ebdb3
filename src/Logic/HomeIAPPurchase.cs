/*
 * Connects the home page to Unity IAP for a single non-consumable product with id "1". Init builds
 * the catalogue and starts initialization. OnInitialized stores the controller, and
 * OnPurchaseClicked needs it; until then a click only logs and returns. A click buys product "1"
 * and shows a wait message. ProcessPurchase and OnPurchaseComplete both close that message, send
 * the transaction id to UserDataManager.UpdateCourseRecord, and show a success dialog from its
 * callback. OnPurchaseFailed only closes the wait message.
 */
using ApplicationManager;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Logic
{
    public class HomeIAPPurchase : MonoBehaviour , IStoreListener
    {
        /// <summary>
        /// Stays null until OnInitialized runs, and OnPurchaseClicked checks it before buying.
        /// </summary>
        IStoreController controller;
        public int ProductID;
        public void Init()
        {
            Tool.LogHelper.Log("PurchaseTest---------------------start instance purchas");
            var module = StandardPurchasingModule.Instance();
            var builder = ConfigurationBuilder.Instance(module);
            builder.AddProduct("1", ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("PurchaseTestOnInitialized success");
            if (controller == null)
            {
                Debug.Log("PurchaseTestoninitialized controller is null");
            }
            // A null controller is still stored, so later clicks keep stopping at the null check.
            this.controller = controller;
         
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Tool.LogHelper.Log("PurchaseTestOnInitialized failled  "+ error);
        }

        
       
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Tool.LogHelper.Log("PurchaseTestProcessPurchase");
            Singleton<MessageManager>.getSingleton().CloseMessageWindow();
            // The record update is asynchronous, and the dialog appears only when its callback
            // runs.
            UserDataManager.UpdateCourseRecord("1", "6", e.purchasedProduct.transactionID, (msg) => {
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(2,string.Empty, "<size=40>\n\n购买成功</size>",
                    "返回", true, () =>
                    {
                        // The "返回" button posts a home-page refresh notification with the value 3.
                        Singleton<Notification>.getSingleton().Post(GameConstant.HOME_PAGE_REFRESH, 3);
                    }, "查看课时", true, () =>
                    {
                        // The "查看课时" button opens the user center page.
                        UIManager.GetInstance().ShowUIForms(UIConstant.UserCenterPage);
                    }
                    , false);
                  
            });
           

            // Complete is returned right away, before UpdateCourseRecord's callback has run.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {
            Singleton<MessageManager>.getSingleton().CloseMessageWindow();
        }

        public void OnPurchaseComplete(Product item)
        {
            Debug.Log("PurchaseTestsuccess");
            Singleton<MessageManager>.getSingleton().CloseMessageWindow();
            // This follows the same update-and-dialog flow as ProcessPurchase, using the completed
            // product's transaction id.
            UserDataManager.UpdateCourseRecord("1", "6", item.transactionID, (msg) =>
            {
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(2, string.Empty, "<size=40>\n\n购买成功</size>",
                    "返回", true, () =>
                    {
                        Singleton<Notification>.getSingleton().Post(GameConstant.HOME_PAGE_REFRESH, 3);
                    }, "查看课时", true, () =>
                    {
                        UIManager.GetInstance().ShowUIForms(UIConstant.UserCenterPage);
                    }
                    , false);
            });
        }

        public void OnPurchaseClicked(string productId)
        {
            Debug.Log("PurchaseTestproductid ==" + productId);
            // The argument is replaced, so every purchase targets product "1", the only product
            // added in Init.
            productId = "1";
            if (controller == null) {
                Debug.Log("PurchaseTestcontroller is null");
                return;
            }
            controller.InitiatePurchase(productId);
            // The wait message opens after the purchase starts and is closed by ProcessPurchase,
            // OnPurchaseFailed or OnPurchaseComplete.
            Singleton<MessageManager>.getSingleton().ShowMessageWindow(2,string.Empty,"正在购买,请稍等", 0);
        }
    }
}
