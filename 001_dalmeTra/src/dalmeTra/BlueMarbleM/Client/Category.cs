/*
 * Category keys for StrMGR's keyed string tables; only OUTGAMEUI exists.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum Category
    {
        OUTGAMEUI,
    }
}
