/*
 * Character card record: index, resource index, grade and type.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CCharCardInfo
    {
        public int Idx;
        public int ResIdx;
        public int Grade;
        public int Type;
    }
}
