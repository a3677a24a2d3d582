/*
 * Adventure record: index, name string index and travel time.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CAdventureInfo
    {
        public int Idx;
        public int NameStrIdx;
        public int TravelTime;
    }
}
