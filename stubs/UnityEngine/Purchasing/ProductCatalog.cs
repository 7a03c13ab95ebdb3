// Stand-in for Unity IAP's product catalog (UnityEngine.Purchasing): ProductCatalog, ProductCatalogItem and StoreID,
// read from the TextAsset "IAPProductCatalog" in Resources ({"products":[{"id":…,"type":…,"storeIDs":[{"store":…,"id":…}]}]}).
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public class StoreID
    {
        public string store;
        public string id;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs = new List<StoreID>();
    }

    public class ProductCatalog
    {
        private readonly List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allValidProducts => products.FindAll(p => !string.IsNullOrEmpty(p.id));

        /// <summary>The catalog in Resources; an empty one when there is none.</summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            ProductCatalog catalog = new ProductCatalog();
            TextAsset asset = Resources.Load<TextAsset>("IAPProductCatalog");
            if (asset == null)
            {
                return catalog;
            }
            using (JsonDocument json = JsonDocument.Parse(asset.text))
            {
                foreach (JsonElement product in json.RootElement.GetProperty("products").EnumerateArray())
                {
                    // Only id, type and store ids are read; Unity's catalog items also carry
                    // descriptions and payouts, which this stub leaves out.
                    ProductCatalogItem item = new ProductCatalogItem
                    {
                        id = product.GetProperty("id").GetString(),
                        type = (ProductType)product.GetProperty("type").GetInt32(),
                    };
                    if (product.TryGetProperty("storeIDs", out JsonElement storeIds))
                    {
                        foreach (JsonElement storeId in storeIds.EnumerateArray())
                        {
                            item.allStoreIDs.Add(new StoreID { store = storeId.GetProperty("store").GetString(), id = storeId.GetProperty("id").GetString() });
                        }
                    }
                    catalog.products.Add(item);
                }
            }
            return catalog;
        }
    }
}
