/*
 * Item record linking an item index to a name string index.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CItemNewInfo
    {
        public int ItemIdx;
        public int NameStrIdx;
    }
}
