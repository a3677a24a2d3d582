/*
 * Numbers the three adventure kinds from 1 to 3.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum AdventureType
    {
        SPACE = 1,
        HISTORIC = 2,
        TIME = 3,
    }
}
