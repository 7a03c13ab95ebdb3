// Stand-in for Unity IAP's configuration (UnityEngine.Purchasing): StandardPurchasingModule, FakeStoreUIMode,
// ConfigurationBuilder and IDs. ApproveNextPurchase is the stand-in's own switch, for tests only.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum FakeStoreUIMode
    {
        StandardUser,
    }

    public class StandardPurchasingModule
    {
        private static bool approved;

        private StandardPurchasingModule()
        {
        }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }

        /// <summary>Stand-in only, for tests: the next purchase of a known product is paid.</summary>
        public static void ApproveNextPurchase()
        {
            approved = true;
        }

        internal static bool TakeApproval()
        {
            bool paid = approved;
            approved = false;
            return paid;
        }
    }

    /// <summary>A product's ids per store; the stand-in has one store, which knows products by their own id.</summary>
    public class IDs
    {
        public void Add(string id, params string[] stores)
        {
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            productIds.Add(id);
        }

        public void AddProduct(string id, ProductType type, IDs storeIDs)
        {
            productIds.Add(id);
        }
    }
}
