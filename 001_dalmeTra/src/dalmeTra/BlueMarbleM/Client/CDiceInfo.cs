/*
 * Dice record: indexes, name string index and its two buy prices.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CDiceInfo
    {
        public int Idx;
        public int ResIdx;
        public int BuyPriceCashe;
        public int BuyPriceGold;
        public int DiceNameStrIdx;
    }
}
