// Stand-in for Unity IAP (UnityEngine.Purchasing): the products the store sells.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    /// <summary>
    /// Only the definition is kept; Unity IAP's Product also carries metadata, receipt, transaction
    /// id and availability, which this stub lacks.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products = new List<Product>();

        public Product[] all
        {
            get { return _products.ToArray(); }
        }

        internal void Add(Product product)
        {
            _products.Add(product);
        }

        public Product WithID(string id)
        {
            foreach (Product product in _products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }

            return null;
        }
    }
}
