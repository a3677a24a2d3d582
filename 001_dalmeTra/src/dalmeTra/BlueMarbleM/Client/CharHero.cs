/*
 * User item that also carries a hero index.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CharHero : UserItem
    {
        public int HeroIdx;
    }
}
