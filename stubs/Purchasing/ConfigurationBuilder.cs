// Stand-in for Unity IAP (UnityEngine.Purchasing): the purchasing module and the builder that
// lists the products to register with the store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule _instance;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (_instance == null)
            {
                _instance = new StandardPurchasingModule();
            }

            return _instance;
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public IReadOnlyList<ProductDefinition> products
        {
            get { return _products; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // A product id is registered once; a repeated id is ignored.
            foreach (ProductDefinition product in _products)
            {
                if (product.id == id)
                {
                    return this;
                }
            }

            _products.Add(new ProductDefinition(id, type));
            return this;
        }
    }
}
