/*
 * Ooparts record: index, name string index and grade.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CCharOopartsInfo
    {
        public int Idx;
        public int NameStrIdx;
        public int grade;
    }
}
