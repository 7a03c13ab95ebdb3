/*
 * Keeps objects handed from one page to another in an int-keyed dictionary; adding under a key
 * that is already used replaces the old object.
 */
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// 页面间传递的数据
    /// </summary>
    public class BundleManager : Singleton<BundleManager>
    {
        private Dictionary<int, object> bundles = new Dictionary<int, object>();

        public void AddBundle(int key, object bundle)
        {
            bundles[key] = bundle;
        }

        public object GetBundle(int key)
        {
            object bundle;
            // An unknown key gives null, and reading an entry leaves it in place.
            bundles.TryGetValue(key, out bundle);
            return bundle;
        }
    }
}
