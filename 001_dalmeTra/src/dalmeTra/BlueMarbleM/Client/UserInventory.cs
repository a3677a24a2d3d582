/*
 * Typed item list whose lookup returns the first slot with a matching UserIndex, or null.
 */
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    public class UserInventory<T> where T : UserItem
    {
        public List<T> Slot = new List<T>();

        public T GetSlotByUserIndex(int userIndex)
        {
            return Slot.Find(item => item.UserIndex == userIndex);
        }
    }
}
