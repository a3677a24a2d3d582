/*
 * Build and service settings are deserialized from the AppSettings text resource. A player-chosen
 * language, stored in PlayerPrefs, overrides the file's default language.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public class AppSettings
    {
        public enum eMarketKind
        {
            GooglePlayStore,
            Appstore,
            OneStore,
            ChinaMarket_MJ,
            ReplayClient,
        }

        public enum ePlatformTarget
        {
            Android,
            iOS,
        }

        public enum eServiceTarget
        {
            Korea,
            Thailand,
        }

        public enum eSupportLanguage
        {
            Kr,
            en,
            th,
        }

        public class BuildSettings
        {
            public eMarketKind market;
            public ePlatformTarget targetPlatform;
            public string MarketCodeName;
        }

        private const string LanguageKey = "Language";

        private static AppSettings instance;

        /// <summary>
        /// Loaded on first access and cached, so the resource is not read again.
        /// </summary>
        public static AppSettings Instance => instance ??= JsonConvert.DeserializeObject<AppSettings>(Resources.Load<TextAsset>("AppSettings").text);

        public BuildSettings currentBuildSettings;
        public bool isLive;
        public bool adjustToAnalytics;
        public eServiceTarget serviceTarget;
        public string applicationVersion;
        public string displayVersion;
        public eSupportLanguage language;

        public eMarketKind MarketKind => currentBuildSettings.market;

        public bool IsLive => isLive;

        public string ApplicationVersion => applicationVersion;

        public string DisplayVersionString => displayVersion;

        public eServiceTarget ServiceTarget => serviceTarget;

        /// <summary>
        /// JsonIgnore keeps this out of the file, so only PlayerPrefs holds the choice.
        /// </summary>
        [JsonIgnore]
        public eSupportLanguage CurrentLanguage
        {
            // Stored as the enum's int: Kr 0, en 1, th 2. With no saved "Language" key the file's
            // language is returned, e.g. th when the file says th. StrMGR then builds the resource
            // name "Strings_th" from it.
            get => (eSupportLanguage)PlayerPrefs.GetInt(LanguageKey, (int)language);
            set => PlayerPrefs.SetInt(LanguageKey, (int)value);
        }
    }
}
