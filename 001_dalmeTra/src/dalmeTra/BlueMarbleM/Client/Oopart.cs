/*
 * User item with an oopart index and a level.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class Oopart : UserItem
    {
        public int OpartIdx;
        public int Level;
    }
}
