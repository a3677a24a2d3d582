/*
 * Hero record: index, character resource index and star count.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CCharHeroInfo
    {
        public int Idx;
        public int charResIdx;
        public int Stars;
    }
}
