/*
 * Reports whether the device has any network reachability. When it has none, it shows a disconnect
 * toast unless ShouldPopWarnWindow is false.
 */
using ApplicationManager;
using Core;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// 网络检测
    /// </summary>
    public class NetworkHelper
    {
        /// <summary>
        /// 无网络时是否提示
        /// </summary>
        public static bool ShouldPopWarnWindow = true;

        public static bool CheckNetwork()
        {
            bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
            // The flag is static, so turning the toast off affects every caller, including
            // ApplicationHelper.CheckNetwork.
            if (!reachable && ShouldPopWarnWindow)
            {
                Singleton<MessageManager>.getSingleton().ShowToast("网络连接已断开,请检查网络");
            }
            return reachable;
        }
    }
}
