/*
 * Shop item record: product index, item index and item type.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CShopItem
    {
        public int ProductIdx;
        public int ItemIdx;
        public int ItemType;
    }
}
