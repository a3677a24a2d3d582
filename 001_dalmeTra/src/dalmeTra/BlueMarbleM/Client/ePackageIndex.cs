/*
 * Package index codes for the three free packages, numbered 1 to 3.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum ePackageIndex
    {
        FREE_GOLD = 1,
        FREE_BALLOON = 2,
        FREE_ZEMINFO = 3,
    }
}
