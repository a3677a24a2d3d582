/*
 * Item type codes: character and three oparts kinds, numbered 1 to 4.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public enum eITEM_TYPE
    {
        CHAR = 1,
        NORMAL_OPARTS = 2,
        LEGEND_OPARTS = 3,
        UNIQUE_OPARTS = 4,
    }
}
