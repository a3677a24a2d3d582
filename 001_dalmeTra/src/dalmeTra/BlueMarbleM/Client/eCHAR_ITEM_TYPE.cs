/*
 * Character item type codes; only COLLABO, value 2, exists here.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum eCHAR_ITEM_TYPE
    {
        COLLABO = 2,
    }
}
