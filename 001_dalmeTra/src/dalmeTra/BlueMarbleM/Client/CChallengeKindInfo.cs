/*
 * Challenge kind record pairing a kind index with a basic hero index.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CChallengeKindInfo
    {
        public int ChallengeKindIdx;
        public int BasicHeroIdx;
    }
}
