/*
 * Resource type codes; GEM is 2, which a test passes to BuyDice.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum eRES_TYPE
    {
        GEM = 2,
    }
}
