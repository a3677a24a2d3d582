/*
 * Owned character card with CharIdx and Level beside its UserIndex.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class UserCharCard : UserItem
    {
        public int CharIdx;
        public int Level;
    }
}
