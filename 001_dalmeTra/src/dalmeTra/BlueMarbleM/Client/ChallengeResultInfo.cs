/*
 * Challenge outcome: win flag, result type, last turn and play time.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class ChallengeResultInfo
    {
        public bool IsWin;
        public int ResultType;
        public int LastTurn;
        public int PlayTime;
    }
}
