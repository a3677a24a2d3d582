/*
 * Record holding only an index.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CResDIceInfo
    {
        public int Idx;
    }
}
