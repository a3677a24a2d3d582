/*
 * Black-shop entry: item index, rarity and item count.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class BlackShopProduct
    {
        public int ItemIdx;
        public int Rarity;
        public int ItemCnt;
    }
}
