/*
 * Singleton that holds the client-side state of the current user: login data, profile, settings,
 * the current challenge, three typed inventories, adventure timers and the server time. Other code
 * reads and writes these fields directly; for example, WebRequest sends UserInfo.UserId only when
 * it is nonzero.
 */
using System;
using System.Collections.Generic;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public class UserAccount : SingletonGO<UserAccount>
    {
        public class LoginData
        {
            /// <summary>
            /// Starts as UNDEFINED until a login sets it.
            /// </summary>
            public NetworkCommon.AccountType LoginType = NetworkCommon.AccountType.UNDEFINED;
            public long UserId;
        }

        public class UserInfoData
        {
            /// <summary>
            /// Zero means no known user, and WebRequest then leaves userId out of request bodies.
            /// </summary>
            public long UserId;
            /// <summary>
            /// Starts empty rather than null, so text use is safe before any profile arrives.
            /// </summary>
            public string NickName = string.Empty;
        }

        public class GameSetting
        {
            public int coupon;
            public int changeAccountCnt;
        }

        public class ChallengeInfo
        {
            public int ChallengeKindIndex;
            public string ChallengeType;
            public int WinnerCount;
            public int LoseCount;
            public int EnterCost;
            public int BasicHeroIdx;
            public int SelectHeroIndex;
            public int[] SelectOopartsIndices;
        }

        public class AdventureDetail
        {
            public int AdventureIdx;
            public double NextOpenTime;
        }

        public LoginData UserLogin = new LoginData();
        public UserInfoData UserInfo = new UserInfoData();
        public GameSetting UserGameSetting = new GameSetting();
        /// <summary>
        /// Null until a challenge is chosen.
        /// </summary>
        public ChallengeInfo CurrentChallengeInfo;
        public UserInventory<UserCharCard> m_OwnCharacterInventory = new UserInventory<UserCharCard>();
        public UserInventory<Oopart> OopartsInven = new UserInventory<Oopart>();
        public UserInventory<CharHero> HeroSkillInven = new UserInventory<CharHero>();
        public List<AdventureDetail> m_AdventureDetailList = new List<AdventureDetail>();
        /// <summary>
        /// Kept separately from the device clock.
        /// </summary>
        public DateTime m_ServerTime;
    }
}
