/*
 * Setting record holding a stage number and a map size.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    public class CSettingInfo
    {
        public int StageNum;
        public int MapSize;
    }
}
