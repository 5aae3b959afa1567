// Stand-ins for UnityEngine.Purchasing's Product, ProductDefinition and PurchaseEventArgs (Unity
// IAP): a product of the store by its id, with the receipt the store gives it once it is paid.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        // Null until the store has been paid for the product.
        public string receipt { get; internal set; }

        internal Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
