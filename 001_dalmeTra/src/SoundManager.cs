/*
 * Persistent holder of the music and effects volumes. ResetAudio reloads both from Config,
 * converting the stored int background value to float.
 */
using dalmeTra.BlueMarbleM.Client.Global;
using UnityHelper;

[Persistent(true)]
public class SoundManager : MonoSingleton<SoundManager>
{
    public float BackgroundVolume = 1f;
    public float FXVoiceVolume = 1f;

    public void ResetAudio()
    {
        BackgroundVolume = Config.BackgroundVolume;
        FXVoiceVolume = Config.FXVoiceVolume;
    }
}
