/*
 * Loads the string tables for the current language from the "Strings_<language>" resource on
 * awake. It answers lookups by index, by category and index, or by category and key.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.Global;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public class StrMGR : SingletonGO<StrMGR>
    {
        private Dictionary<int, string> names;
        private Dictionary<STR_CATEGORY, Dictionary<int, string>> categories;
        private Dictionary<Category, Dictionary<string, string>> keyed;

        protected override void OnAwake()
        {
            LoadStrings();
        }

        public void LoadStrings()
        {
            // The language name forms the resource name, so th loads "Strings_th". Call this again
            // after changing CurrentLanguage to reload the tables.
            JObject strings = JObject.Parse(Resources.Load<TextAsset>("Strings_" + AppSettings.Instance.CurrentLanguage).text);
            names = strings["Names"].ToObject<Dictionary<int, string>>();
            categories = strings["Categories"].ToObject<Dictionary<STR_CATEGORY, Dictionary<int, string>>>();
            keyed = strings["Keyed"].ToObject<Dictionary<Category, Dictionary<string, string>>>();
        }

        public string GetString(int strIdx) => Lookup(names, strIdx);

        /// <summary>
        /// The int is cast straight to STR_CATEGORY, so it must match one of that enum's values.
        /// </summary>
        public string GetString(int category, int strIdx) => GetString((STR_CATEGORY)category, strIdx);

        public string GetString(STR_CATEGORY category, int strIdx) => categories.TryGetValue(category, out var table) ? Lookup(table, strIdx) : string.Empty;

        public string GetString(Category category, string key) => keyed.TryGetValue(category, out var table) ? Lookup(table, key) : string.Empty;

        /// <summary>
        /// A missing category or key gives an empty string instead of throwing.
        /// </summary>
        private static string Lookup<TKey>(Dictionary<TKey, string> table, TKey key) => table.TryGetValue(key, out string value) ? value : string.Empty;
    }
}
