/*
 * Base for owned items; UserIndex is the inventory lookup key.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public abstract class UserItem
    {
        public int UserIndex;
    }
}
