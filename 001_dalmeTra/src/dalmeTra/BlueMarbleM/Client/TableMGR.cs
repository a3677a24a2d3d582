/*
 * Loads every game data table from one JSON text asset when OnAwake runs, then answers lookups by
 * index. The asset is parsed once into a JObject and each named section is converted with
 * Json.NET, so every getter depends on OnAwake having run first. Four sections become public list
 * subclasses with their own finder; the rest stay private behind Get methods. Each lookup is a
 * linear List.Find that returns the first matching row, or the default value when none matches.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public class TableMGR : SingletonGO<TableMGR>
    {
        /// <summary>
        /// Each table subclass adds a finder keyed on one column. Find stops at the first match, so
        /// a later row with the same key is never returned.
        /// </summary>
        public class AdventureInfoTable : List<CAdventureInfo>
        {
            public CAdventureInfo FindFromIndex(int index) => Find(row => row.Idx == index);
        }

        public class ChallengeKindInfoTable : List<CChallengeKindInfo>
        {
            public CChallengeKindInfo FindFromChallengeKindIndex(int challengeKindIndex) => Find(row => row.ChallengeKindIdx == challengeKindIndex);
        }

        public class ItemNewInfoTable : List<CItemNewInfo>
        {
            public CItemNewInfo FindFromItemIndex(int itemIndex) => Find(row => row.ItemIdx == itemIndex);
        }

        public class ShopTable : List<CShopItem>
        {
            public CShopItem FindFromProductIdx(int productIdx) => Find(row => row.ProductIdx == productIdx);
        }

        public ChallengeKindInfoTable ChallengeKindInfoData;
        public AdventureInfoTable AdventureInfoData;
        public ShopTable ShopGoodsData;
        public ShopTable ShopNormalData;
        public ItemNewInfoTable ItemNewInfoData;

        private string[] gradeNames;
        private List<CCharInfo> charInfos;
        private List<CCharHeroInfo> charHeroInfos;
        private List<CCharOopartsInfo> oopartsInfos;
        private List<CCharCardInfo> charCardInfos;
        private List<CDiceInfo> diceInfos;
        private List<CResDIceInfo> resDiceInfos;

        protected override void OnAwake()
        {
            // Resources.Load reads the text asset named Tables. The parsed JObject lives only
            // inside this method; only the converted lists are kept.
            JObject tables = JObject.Parse(Resources.Load<TextAsset>("Tables").text);
            // A missing section makes the indexer return null and the ToObject call throw, so the
            // sections after it are never loaded.
            gradeNames = tables["GradeNames"].ToObject<string[]>();
            charInfos = tables["CharInfo"].ToObject<List<CCharInfo>>();
            charHeroInfos = tables["CharHeroInfo"].ToObject<List<CCharHeroInfo>>();
            oopartsInfos = tables["OopartsInfo"].ToObject<List<CCharOopartsInfo>>();
            charCardInfos = tables["CharCardInfo"].ToObject<List<CCharCardInfo>>();
            diceInfos = tables["DiceInfo"].ToObject<List<CDiceInfo>>();
            resDiceInfos = tables["ResDiceInfo"].ToObject<List<CResDIceInfo>>();
            ChallengeKindInfoData = tables["ChallengeKindInfo"].ToObject<ChallengeKindInfoTable>();
            AdventureInfoData = tables["AdventureInfo"].ToObject<AdventureInfoTable>();
            ShopGoodsData = tables["ShopGoods"].ToObject<ShopTable>();
            ShopNormalData = tables["ShopNormal"].ToObject<ShopTable>();
            ItemNewInfoData = tables["ItemNewInfo"].ToObject<ItemNewInfoTable>();
        }

        public CCharInfo GetCharInfoByResIdx(int resIdx) => charInfos.Find(row => row.ResIdx == resIdx);

        public CCharHeroInfo GetCharHeroInfoByIdx(int heroIdx) => charHeroInfos.Find(row => row.Idx == heroIdx);

        public CCharOopartsInfo GetOopartsInfoByIdx(int opartsIdx) => oopartsInfos.Find(row => row.Idx == opartsIdx);

        public CCharCardInfo GetCharCardInfoByIdx(int charIdx, bool silent = false)
        {
            CCharCardInfo row = charCardInfos.Find(card => card.Idx == charIdx);
            // Null is returned either way. silent only suppresses the warning, for callers that
            // expect a miss.
            if (row == null && silent == false)
            {
                Debug.LogWarning("TableMGR: no character card " + charIdx);
            }
            return row;
        }

        /// <summary>
        /// An in-range grade maps to its name, anything else to its digits: with five names, grade
        /// 2 gives gradeNames[2], while 7 or -1 give "7" or "-1".
        /// </summary>
        public string CharacterGradeConverter(int grade) => grade >= 0 && grade < gradeNames.Length ? gradeNames[grade] : grade.ToString();

        public CDiceInfo GetDiceInfoByIndex(int diceIdx) => diceInfos.Find(row => row.Idx == diceIdx);

        public CResDIceInfo GetResDiceInfoByIndex(int resIdx) => resDiceInfos.Find(row => row.Idx == resIdx);
    }
}
