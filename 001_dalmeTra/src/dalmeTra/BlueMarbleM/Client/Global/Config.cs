/*
 * Player settings kept in PlayerPrefs under "Config."-prefixed keys, each with its own default
 * when unset. Setters only write the value. The Toggle and Apply methods then push it to the
 * engine or SoundManager where needed and flush PlayerPrefs with Save. So callers set the property
 * first and then call the matching method.
 */
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.Global
{
    public static class Config
    {
        /// <summary>
        /// Indexed by the stored setting minus one, after clamping it to 1..3.
        /// </summary>
        static readonly int[] FrameRates = { 30, 45, 60 };
        static readonly int[] ScreenHeights = { 540, 720, 1080 };

        /// <summary>
        /// GetInt returns the fallback when the key is absent, so Resolution reads 2 on a first
        /// run.
        /// </summary>
        static int Get(string key, int fallback) => PlayerPrefs.GetInt("Config." + key, fallback);
        static void Set(string key, int value) => PlayerPrefs.SetInt("Config." + key, value);

        public static int Resolution { get => Get("Resolution", 2); set => Set("Resolution", value); }
        public static int TargetFrameRate { get => Get("TargetFrameRate", 2); set => Set("TargetFrameRate", value); }
        public static int Zoom { get => Get("Zoom", 0); set => Set("Zoom", value); }
        /// <summary>
        /// Stored as an int although SoundManager holds a float.
        /// </summary>
        public static int BackgroundVolume { get => Get("BackgroundVolume", 1); set => Set("BackgroundVolume", value); }
        /// <summary>
        /// The only float setting, so it bypasses the int helpers.
        /// </summary>
        public static float FXVoiceVolume { get => PlayerPrefs.GetFloat("Config.FXVoiceVolume", 1f); set => PlayerPrefs.SetFloat("Config.FXVoiceVolume", value); }
        public static int Vibrate { get => Get("Vibrate", 1); set => Set("Vibrate", value); }
        public static int IngameEffect { get => Get("IngameEffect", 1); set => Set("IngameEffect", value); }
        public static int ShowDiceCri { get => Get("ShowDiceCri", 1); set => Set("ShowDiceCri", value); }
        public static int Push { get => Get("Push", 1); set => Set("Push", value); }
        public static int NightPush { get => Get("NightPush", 0); set => Set("NightPush", value); }
        public static int friendInvate { get => Get("friendInvate", 1); set => Set("friendInvate", value); }
        public static int friendProfile { get => Get("friendProfile", 1); set => Set("friendProfile", value); }
        public static int friendBalloon { get => Get("friendBalloon", 1); set => Set("friendBalloon", value); }
        public static int friendPvp { get => Get("friendPvp", 1); set => Set("friendPvp", value); }
        public static int sleepOn { get => Get("sleepOn", 1); set => Set("sleepOn", value); }
        public static int ratio { get => Get("ratio", 0); set => Set("ratio", value); }
        public static int RematchInvite { get => Get("RematchInvite", 1); set => Set("RematchInvite", value); }
        public static int TeamInvite { get => Get("TeamInvite", 1); set => Set("TeamInvite", value); }

        public static void ToggleBackgroundVolume()
        {
            // Copies the stored value into the sound manager and inverts nothing, so the new value
            // must be set first.
            MonoSingleton<SoundManager>.Instance.BackgroundVolume = BackgroundVolume;
            PlayerPrefs.Save();
        }

        public static void ToggleFXVoiceVolume()
        {
            MonoSingleton<SoundManager>.Instance.FXVoiceVolume = FXVoiceVolume;
            PlayerPrefs.Save();
        }

        public static void ApplyResolution()
        {
            // Resolution 2 gives height 720 and width 720*16/9 = 1280. A value of 0 or below
            // clamps to 1, giving 960 by 540. A value of 7 clamps to 3, giving 1920 by 1080.
            int height = ScreenHeights[System.Math.Clamp(Resolution, 1, 3) - 1];
            Screen.SetResolution(height * 16 / 9, height, true);
            PlayerPrefs.Save();
        }

        public static void ApplyTargetFrameRate()
        {
            // TargetFrameRate 2 gives 45; out-of-range values clamp to 30 or 60.
            Application.targetFrameRate = FrameRates[System.Math.Clamp(TargetFrameRate, 1, 3) - 1];
            PlayerPrefs.Save();
        }

        public static void TogglesleepOn()
        {
            // sleepOn 1 keeps the screen awake; any other value returns to the system timeout.
            Screen.sleepTimeout = sleepOn == 1 ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
            PlayerPrefs.Save();
        }

        /// <summary>
        /// These settings change nothing at once; each call only flushes the already-set value to
        /// storage.
        /// </summary>
        public static void Toggleratio() => PlayerPrefs.Save();
        public static void ToggleZoom() => PlayerPrefs.Save();
        public static void ToggleVibrate() => PlayerPrefs.Save();
        public static void ToggleIngameEffect() => PlayerPrefs.Save();
        public static void ToggleDiceCriticalTip() => PlayerPrefs.Save();
        public static void ToggleFriendInvate() => PlayerPrefs.Save();
        public static void ToggleFriendProfile() => PlayerPrefs.Save();
        public static void ToggleFriendBalloon() => PlayerPrefs.Save();
        public static void ToggleFriendPvp() => PlayerPrefs.Save();
        public static void ToggleFriendRematch() => PlayerPrefs.Save();
        public static void ToggleFriendTeam() => PlayerPrefs.Save();
        public static void TogglePush() => PlayerPrefs.Save();
        public static void ToggleNightPush() => PlayerPrefs.Save();
    }
}
