// Stand-in for Unity IAP's products (UnityEngine.Purchasing): a product's id, type, placeholder price and receipt.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString = "$0.99";
        public string isoCurrencyCode = "USD";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public string receipt;

        /// <summary>
        /// Any non-null receipt counts here, even an empty one; Unity IAP's hasReceipt needs a
        /// non-empty string.
        /// </summary>
        public bool hasReceipt
        {
            get { return receipt != null; }
        }
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id)
        {
            return System.Array.Find(all, p => p.definition.id == id);
        }
    }
}
