/*
 * Character record linking a resource index to a name string index.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CCharInfo
    {
        public int ResIdx;
        public int CharNameStrIdx;
    }
}
