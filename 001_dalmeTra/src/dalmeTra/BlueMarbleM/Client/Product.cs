/*
 * Shop product: index, name string index and shop type.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class Product
    {
        public int ProductIdx;
        public int ProductNameIdx;
        public int ShopType;
    }
}
