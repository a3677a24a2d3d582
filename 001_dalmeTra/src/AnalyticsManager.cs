/*
 * Fans out game-flow, economy and account events from one singleton to three analytics back ends:
 * IGAWorksManager, FirebaseManager and UnityAnalyticsManager, each reached through its own
 * MonoSingleton instance. Every public method first reads EnableToAnalytics and returns with no
 * side effects when it is false. It then writes a debug line and forwards a fixed event name,
 * sometimes with parameters built from table rows (TableMGR), localized names (StrMGR) or current
 * player state (UserAccount). Methods that need table rows look them up in a chain and return
 * silently at the first null, so a missing row cancels every service call placed after that point.
 * The UserProperty methods round counts down into fixed buckets for Firebase, while
 * IGAWorksManager receives the raw value; the class holds no fields, so nothing carries over
 * between calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using Firebase.Analytics;

using UnityHelper;

/// <summary>
/// 분석관리 클래스
/// 1. 콘솔 로그 대신 AnalyticsManager를 통하여 로그를 남긴다.
///		1) 로그인 시간
///		2) AppStart ~ LoginSuccess가 완료된 시점
///		3) 주요 요소 접근 상황 : 로비, 오픈탭, 덱, 상점, 설정, 던전, 등등
/// 2. 각 Adjust Token값에 따라 GooglePlay Debug, Live Console에 로그가 다르게 전송된다.
/// </summary>
[UnityHelper.Persistent]
public sealed class AnalyticsManager : MonoSingleton<AnalyticsManager>
{
	#region PropertyMethod
	/// <summary>
	/// Gate read at the top of every public method. Against the live server it is always true;
	/// otherwise it follows AppSettings.adjustToAnalytics, so a development build sends nothing
	/// unless that flag is set. The getter is evaluated on each call, so a change to either setting
	/// takes effect on the next event without any reset.
	/// </summary>
	private bool EnableToAnalytics
	{
		get
		{
			if (AppSettings.Instance.IsLive)
			{
				// 라이브 서버와 연결 시 항상 분석 수행
				return true;
			}
			else
			{
				// 개발 서버와 연결 시 수동 대응
				return AppSettings.Instance.adjustToAnalytics;
			}
		}
	}
	#endregion

	// 공용 메서드 =================================================================================

	#region ExtensionMethod
	private string GetResHeroName(int resourceIndex)
	{
		// Resolves a character resource index to its name: the character row supplies
		// CharNameStrIdx, which StrMGR turns into text. The challenge events pass BasicHeroIdx
		// values here as resource indices, and GetHeroName passes a hero row's charResIdx.
		CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(resourceIndex);
		if (tempCharInfo != null)
		{
			return SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx);
		}

		// Returns string.Empty rather than null when no row matches, so the result can go straight
		// into a Firebase Parameter or a debug string concatenation.
		return string.Empty;
	}

	private string GetHeroName(int heroIndex)
	{
		// Two-step lookup: hero table index to hero row, then that row's charResIdx through
		// GetResHeroName. Either lookup missing yields an empty string, so ChallengeResult still
		// sends its event, just with a blank hero name.
		CCharHeroInfo tempHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex);
		if (tempHeroInfo != null)
		{
			return GetResHeroName(tempHeroInfo.charResIdx);
		}

		return string.Empty;
	}

	private string GetOpartsName(int opartsIndex)
	{
		// Same pattern for ooparts: table row by index, then its NameStrIdx through StrMGR.
		// ChallengeResult passes -1 for an unselected slot, and the table's answer for -1 decides
		// whether the name comes back empty.
		CCharOopartsInfo tempOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIndex);
		if (tempOopartsInfo != null)
		{
			return SingletonGO<StrMGR>.Instance.GetString(tempOopartsInfo.NameStrIdx);
		}

		return string.Empty;
	}
	#endregion

	#region Login
	//
	// 로그인 시도
	//
	public void LoginTry()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_gamelogin_try");
		// A login attempt goes to Firebase and Unity Analytics only; IGAWorksManager hears about
		// logins solely through the success branch of LoginResult.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gamelogin_try");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] LoginTry");
		// There is no de-duplication here, so each retry of the login produces another attempt
		// event in both services.
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("LoginTry");
	}

	//
	// 로그인 시도 결과
	//
	public void LoginResult(bool success)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// The success branch registers the user with all three services before the result event;
		// the failure branch only sends the Firebase result with N. Unity Analytics gets its
		// LoginResult events after the branch on both paths, carrying the bool itself.
		if (success == true)
		{
			//
			// IGAWorks
			//
			MonoSingleton<IGAWorksManager>.Instance.Login();

			// 로그인 정보별 추가 실행
			if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.UNDEFINED)
			{
				// 기기 연동
				DebugUtils.Log("[IGAWorks] Login --> DeviceLoginComplete");
				// Only UNDEFINED, GOOGLE and FACEBOOK map to an IGAWorksManager completion call;
				// any other AccountType still gets the generic Login call above but no completion
				// event.
				MonoSingleton<IGAWorksManager>.Instance.DeviceLoginComplete();
			}
			else
			if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.GOOGLE)
			{
				// 구글 연동
				DebugUtils.Log("[IGAWorks] Login --> GoogleLoginComplete");
				MonoSingleton<IGAWorksManager>.Instance.GoogleLoginComplete();
			}
			else
			if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.FACEBOOK)
			{
				// 페이스북 연동
				DebugUtils.Log("[IGAWorks] Login --> FacebookLoginComplete");
				MonoSingleton<IGAWorksManager>.Instance.FacebookLoginComplete();
			}

			//
			// Firebase
			//
			// [유저 속성 등록]
			MonoSingleton<FirebaseManager>.Instance.SetUserPropertySignUp(BaseLogin.Account.AccountType.ToString());

			// [유저 ID 등록]
			MonoSingleton<FirebaseManager>.Instance.SetUserId(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString());

			DebugUtils.Log("[FireBase] scr_gamelogin_result --> Success");
			// The sign-up property and the user id are set just before this event, in that order.
			// Both read BaseLogin.Account and UserAccount.UserLogin, so those must already be
			// populated whenever success is true.
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gamelogin_result", "is_success", "Y");  // 'Success'시에만 object의 type는 'BOOL' 또는 'N','Y'

			//
			// Unity Analytics
			//
			// [유저 ID 등록]
			MonoSingleton<UnityAnalyticsManager>.Instance.SetUserId(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString());

			// 계정 생성
			MonoSingleton<UnityAnalyticsManager>.Instance.UserSignUp(BaseLogin.Account.AccountType);
		}
		else
		{
			DebugUtils.Log("[FireBase] scr_gamelogin_result --> Fail");
			// On failure nothing is registered with any service; only the N result reaches
			// Firebase in this branch.
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gamelogin_result", "is_success", "N");  // 'Success'시에만 object의 type는 'BOOL' 또는 'N','Y'
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] LoginResult");
		// Sent on both paths. FirstInteraction is the same call the onboarding steps
		// StartApplication through Lobby use, while CustomEvent is the call used by most screen
		// visits later in the file.
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("LoginResult", "Success", success);
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("LoginResult", "Success", success);
	}
	#endregion

	#region Outgame
	/// <summary>
	/// Start of the onboarding sequence. This method and Logo, Title, Terms, NickNameBegin,
	/// NickNameComplete, DownloadPopUp, Loading and Lobby each send one fixed event to all three
	/// services, and use FirstInteraction for Unity Analytics.
	/// </summary>
	public void StartApplication()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] StartApplication");
		// IGAWorksManager is called first, then Firebase, then Unity Analytics; the three calls
		// are independent, so an exception thrown in one stops the later ones for this event.
		MonoSingleton<IGAWorksManager>.Instance.StartApplication();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_start_application");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_start_application");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StartApplication");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("StartApplication");
	}

	/// <summary>
	/// There is no guard against repeats here, so each call sends another Logo event to every
	/// service; callers decide how often the logo step is reported.
	/// </summary>
	public void Logo()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] Logo");
		MonoSingleton<IGAWorksManager>.Instance.Logo();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_logo");
		// Firebase screen events in this sequence use the scr_ prefix followed by the screen, here
		// scr_logo.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_logo");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] Logo");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Logo");
	}

	/// <summary>
	/// Title-screen step; same three-service fan-out as Logo with no parameters.
	/// </summary>
	public void Title()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] Title");
		MonoSingleton<IGAWorksManager>.Instance.Title();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_title");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_title");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] Title");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Title");
	}

	/// <summary>
	/// Terms-screen step of the onboarding sequence; IGAWorksManager.Terms, the scr_terms Firebase
	/// event and a Terms FirstInteraction are sent.
	/// </summary>
	public void Terms()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] Loading");
		MonoSingleton<IGAWorksManager>.Instance.Terms();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_terms");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_terms");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] Terms");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Terms");
	}

	/// <summary>
	/// Paired with NickNameComplete. The two calls are independent, so a begin without a complete
	/// simply leaves an unmatched begin event in each service.
	/// </summary>
	public void NickNameBegin()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] NicknameBegin");
		MonoSingleton<IGAWorksManager>.Instance.NicknameBegin();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_nickname_begin");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_nickname_begin");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] NickNameBegin");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("NickNameBegin");
	}

	/// <summary>
	/// Completion half of the nickname pair; nothing checks that NickNameBegin ran first.
	/// </summary>
	public void NickNameComplete()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] NicknameComplete");
		MonoSingleton<IGAWorksManager>.Instance.NicknameComplete();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_nickname_complete");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_nickname_complete");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] NickNameComplete");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("NickNameComplete");
	}

	//
	// 패치-다운로드 요청 팝업
	//
	public void DownloadPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] DownloadPopUp");
		// Fired for the patch download prompt. It is separate from PatchDownloadStart and
		// PatchDownloadComplete near the end of the file, which report only to IGAWorksManager.
		MonoSingleton<IGAWorksManager>.Instance.DownloadPopUp();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_loading_askdn");
		// The Firebase name for this popup is scr_loading_askdn, grouped under the loading screen
		// rather than named after the popup.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_loading_askdn");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DownloadPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("DownloadPopUp");
	}

	/// <summary>
	/// Loading-screen step; like the other onboarding steps it carries no parameters.
	/// </summary>
	public void Loading()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] Loading");
		MonoSingleton<IGAWorksManager>.Instance.Loading();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_loading");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_loading");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] Loading");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Loading");
	}

	//
	// 튜토리얼
	//
	public void TutorialBegin(int tutorial)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Only numbers above 5 are rejected, with an error log and no events to any service; zero
		// and negative numbers pass through. The same bound appears in TutorialComplete, while
		// TutorialSkip has none.
		if (tutorial > 5)	// 가장 큰 튜토리얼 번호가 5(5장)
		{
			DebugUtils.LogError("Invalid Tutorial Number");
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] TutorialBegin");
		// IGAWorksManager receives the tutorial number as an int argument rather than in an event
		// name.
		MonoSingleton<IGAWorksManager>.Instance.TutorialBegin(tutorial);

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] TutorialBegin");
		// The number is formatted into the Firebase event name, so tutorial 3 becomes
		// scr_tuto_3_begin; each chapter is a separate Firebase event rather than one event with a
		// parameter.
		MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("scr_tuto_{0}_begin", tutorial));		// 첫회 플레이시에만 전송

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] TutorialBegin");
		// Unity Analytics instead gets one event name, TutorialBegin, with the chapter in a
		// Tutorial field.
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialBegin", "Tutorial", tutorial);
	}

	public void TutorialComplete(int tutorial)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same upper bound of 5 as TutorialBegin; for example 6 logs an error and sends nothing.
		if (tutorial > 5)
		{
			DebugUtils.LogError("Invalid Tutorial Number");
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] TutorialComplete");
		MonoSingleton<IGAWorksManager>.Instance.TutorialComplete(tutorial);

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] TutorialComplete");
		// Formatted the same way as the begin event, so tutorial 3 completes as
		// scr_tuto_3_complete.
		MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("scr_tuto_{0}_complete", tutorial));		// 첫회 플레이시에만 전송

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] TutorialComplete");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialComplete", "Tutorial", tutorial);
	}

	/// <summary>
	/// Skips go to IGAWorksManager and Unity Analytics only; Firebase gets no skip event, and the
	/// number is forwarded without the range check used by Begin and Complete.
	/// </summary>
	public void TutorialSkip(int tutorial)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] TutorialSkip");
		MonoSingleton<IGAWorksManager>.Instance.TutorialSkip(tutorial);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] TutorialSkip");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialSkip", "Tutorial", tutorial);
	}

	//
	// 퀘스트 달성
	//
	public void TutorialQuestComplete(int questCode)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] TutorialQuestComplete");
		// IGAWorksManager receives the quest code as an argument.
		MonoSingleton<IGAWorksManager>.Instance.TutorialQuestComplete(questCode);

		//
		// Firebase
		//
		DebugUtils.Log($"[FireBase] TutorialQuestComplete {questCode}");
		// The quest code is embedded in the Firebase event name, so code 12 gives
		// src_tutorialquest_12_complete, while Unity Analytics receives it in a Quest field of a
		// single TutorialQuest event.
		MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("src_tutorialquest_{0}_complete", questCode));		// 첫회 플레이시에만 전송

		//
		// Unity Analytics
		//
		DebugUtils.Log($"[Unity Analytics] TutorialQuestComplete {questCode}");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialQuest", "Quest", questCode);
	}

	//
	// 로비(A)
	//
	public void Lobby()
	{
		// Last of the FirstInteraction-style steps; every screen-visit method after this one in
		// the file uses CustomEvent for Unity Analytics.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitLobby");
		// IGAWorksManager uses Visit-style names for screen entries: VisitLobby here, then
		// VisitDeck, VisitHero, VisitDice, VisitVersus, VisitChallenge and VisitStoryBook below.
		MonoSingleton<IGAWorksManager>.Instance.VisitLobby();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_lobby");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_lobby");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] Lobby");
		MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Lobby");
	}

	//
	// 덱(DC) --> 캐릭터 편성
	//
	public void EnterDeck()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitDeck");
		// Deck entry is one of the few deck screens sent to IGAWorksManager; the enchant, compose
		// and sell popups that follow go only to Firebase and Unity Analytics.
		MonoSingleton<IGAWorksManager>.Instance.VisitDeck();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_char");
		// Deck screens share the Firebase prefix scr_deck_ followed by char or ooparts and, for
		// popups, a suffix such as lvup, synth or sell.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterDeck");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterDeck");
	}

	/// <summary>
	/// Character level-up popup. The Unity event name is the literal string below, so renaming the
	/// method does not rename the event.
	/// </summary>
	public void ChatacterEnchantPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_char_lvup");
		// lvup is the Firebase suffix for the enchant popup on the character deck.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_lvup");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnchantPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterEnchantPopUp");
	}

	/// <summary>
	/// Character compose popup; Firebase uses synth as the suffix for compose.
	/// </summary>
	public void CharacterComposePopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_char_synth");
		// Sent without any parameters; details of an actual compose arrive later through
		// ChatacterComposeResult.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_synth");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] MixPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CharacterComposePopUp");
	}

	/// <summary>
	/// Character sell popup; Firebase and Unity Analytics only.
	/// </summary>
	public void CharacterSellPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_char_sell");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_sell");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] MixPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CharacterSellPopUp");
	}

	//
	// 덱(DO) --> 오파츠 편성
	//
	public void EnterOparts()
	{
		// Ooparts deck tab. Firebase event names spell ooparts while the Unity event names use
		// Oparts, as the method names do.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_ooparts");
		// Entry to the ooparts deck does not notify IGAWorksManager, unlike EnterDeck for
		// characters.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterOparts");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterOparts");
	}

	/// <summary>
	/// Ooparts level-up popup; the result with levels and success is reported separately by
	/// OpartsEnchantResult.
	/// </summary>
	public void OpartsEnchantPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_ooparts_lvup");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_lvup");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] OpartsEnchantPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsEnchantPopUp");
	}

	/// <summary>
	/// Ooparts compose popup; the outcome is reported separately by OpartsComposeResult.
	/// </summary>
	public void OpartsComposePopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_ooparts_synth");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_synth");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] MixPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsComposePopUp");
	}

	/// <summary>
	/// Ooparts sell popup; Firebase and Unity Analytics only.
	/// </summary>
	public void OpartsSellPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_ooparts_sell");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_sell");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] MixPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsSellPopUp");
	}

	//
	// 덱(DH) --> 영웅 편집
	//
	public void EnterHero()
	{
		// Hero deck tab, reported under scr_deck_hero; IGAWorksManager is not told.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_deck_hero");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_hero");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterHero");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHero");
	}

	/// <summary>
	/// Character guidebook screen; Firebase name scr_guidebook_char.
	/// </summary>
	public void EnterGuideBookCharacter()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_guidebook_char");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guidebook_char");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterGuideBookCharacter");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGuideBookCharacter");
	}

	/// <summary>
	/// Ooparts guidebook screen; Firebase name scr_guidebook_ooparts.
	/// </summary>
	public void EnterGuideBookOparts()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_guidebook_ooparts");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guidebook_ooparts");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterGuideBookOparts");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGuideBookOparts");
	}

	//
	// 영웅 관리(HE)
	//
	public void EnterHeroManage()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitHero");
		// Hero management is the only hero screen reported to IGAWorksManager; the detail view
		// below is not.
		MonoSingleton<IGAWorksManager>.Instance.VisitHero();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_heromng");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_heromng");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterHeroManage");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHeroManage");
	}

	//
	// 영웅 관리(HE) --> 영웅 상세
	//
	public void EnterHeroManageDetail()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_heromng_detail");
		// Hero detail view; Firebase and Unity Analytics only.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_heromng_detail");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterHeroManageDetail");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHeroManageDetail");
	}

	//
	// 주사위(DI)
	//
	public void EnterDice()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitDice");
		// Dice screen entry, reported to all three services.
		MonoSingleton<IGAWorksManager>.Instance.VisitDice();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_dice");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_dice");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterDice");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterDice");
	}

	//
	// 주사위(DI) --> 주사위 상세
	//
	public void DiceDetailPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_dice_detail");
		// Dice detail popup; no IGAWorksManager event.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_dice_detail");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DiceDetailPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DiceDetailPopUp");
	}
	//
	// 버서스(AP)
	//
	public void EnterVersus()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitVersus");
		// Versus entry is reported to IGAWorksManager; the arena detail, start and result markers
		// that follow are not.
		MonoSingleton<IGAWorksManager>.Instance.VisitVersus();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_vs");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterVersus");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterVersus");
	}

	public void ArenaDetailPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_vs_arenainfo");
		// Arena information popup, sent as scr_vs_arenainfo.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_arenainfo");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] ArenaDetailPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ArenaDetailPopUp");
	}

	//
	// 버서스(AP) Start로 시작
	//
	public void StartVersus()
	{
		// Screen-level marker only; match parameters such as arena, map size and players are sent
		// separately by VersusBegin.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_vs_play");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_play");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StartVersus");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StartVersus");
	}

	//
	// 버서스(AP) Result로 시작
	//
	public void ResultVersus()
	{
		// Screen-level marker for the versus result screen; the match outcome itself goes through
		// VersusResult.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_vs_result");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_result");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] ResultVersus");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ResultVersus");
	}

	//
	// 영웅의 도전(AE)
	//
	public void EnterChallenge()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitChallenge");
		// Challenge menu entry, the only challenge screen visit that reaches IGAWorksManager.
		MonoSingleton<IGAWorksManager>.Instance.VisitChallenge();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_challenge_main");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_main");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallenge");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallenge");
	}

	//
	// 캐릭터 도전(CharacterChallengeUI)
	//
	public void EnterCharacterChallenge()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_challenge_char");
		// This sends the same scr_challenge_char Firebase event that EnterChallengeWaitingRoom
		// sends for CHALL_CHAR, so Firebase cannot tell these two entry points apart; the Unity
		// event names differ.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterCharacterChallenge");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterCharacterChallenge");
	}

	//
	// 도전전 대기실
	//
	public void EnterChallengeWaitingRoom(string challengeType)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Types are matched exactly and case-sensitively with string.Equals, and challengeType
		// must not be null. A type outside the four known values produces no Firebase event but
		// still reaches Unity Analytics with the raw string.
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			DebugUtils.Log("[FireBase] scr_challenge_hero");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_hero");
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[FireBase] scr_challenge_ooparts");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_ooparts");
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[FireBase] scr_challenge_char");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char");
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[FireBase] scr_challenge_collabo");
			// The COLABO type string maps to Firebase names spelled collabo, here and in the other
			// challenge methods.
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_collabo");
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallengeWaitingRoom");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeWaitingRoom", "Type", challengeType);
	}

	//
	// 도전시작
	//
	public void EnterChallengeStart(string challengeType, int winnerCount)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same four-way dispatch as the waiting room, but each branch also sends IGAWorksManager a
		// begin event carrying winnerCount. An unknown type skips IGAWorksManager and Firebase but
		// still sends the Unity event.
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeHeroBegin");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroBegin(winnerCount);

			DebugUtils.Log("[FireBase] scr_challenge_hero_play");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_hero_play");
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeOpartsBegin");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsBegin(winnerCount);

			DebugUtils.Log("[FireBase] scr_challenge_ooparts_play");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_ooparts_play");
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeCharBegin");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeCharBegin(winnerCount);

			DebugUtils.Log("[FireBase] scr_challenge_char_play");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char_play");
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeColaboBegin");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboBegin(winnerCount);

			DebugUtils.Log("[FireBase] scr_challenge_collabo_play");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_collabo_play");
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallengeStart");
		// Unity Analytics gets both arguments in one dictionary, so the type and win count arrive
		// as fields of a single EnterChallengeStart event.
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeStart", new Dictionary<string, object>()
		{
			{"Type", challengeType },
			{"WinnerCount", winnerCount }
		});
	}

	//
	// 도전시도
	//
	public void EnterChallengeTry()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Unlike EnterChallengeStart, the type and win count come from
		// UserAccount.CurrentChallengeInfo rather than arguments, so that state must be set before
		// calling. A missing account, missing info or empty type returns silently with nothing
		// sent.
		if (SingletonGO<UserAccount>.Instance == null || SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType) == true)
		{
			return;
		}

		string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
		int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;
		// Only IGAWorksManager gets a per-type try event; Firebase receives nothing for a try.
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeHeroTry");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroTry(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeOpartsTry");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsTry(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeCharTry");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeCharTry(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeColaboTry");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboTry(winnerCount);
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallengeTry");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeTry", new Dictionary<string, object>()
		{
			{"Type", challengeType },
			{"WinnerCount", winnerCount }
		});
	}

	//
	// 게스트 구매 후 플레이 시도
	//
	public void EnterChallengeTryFailed()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same guards and data source as EnterChallengeTry; only the IGAWorksManager method names
		// differ, ending in Fail.
		if (SingletonGO<UserAccount>.Instance == null || SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType) == true)
		{
			return;
		}

		string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
		int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;
		// A known type maps to one IGAWorksManager Fail call carrying the stored win count; an
		// unknown type reaches only Unity Analytics.
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeHeroFail");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroFail(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeOpartsFail");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsFail(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeCharFail");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeCharFail(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeColaboFail");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboFail(winnerCount);
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallengeTryFailed");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeTryFailed", new Dictionary<string, object>()
		{
			{"Type", challengeType },
			{"WinnerCount", winnerCount }
		});
	}

	//
	// 도전계속(5연승 달성 이후 계속도전하기 진입 직전 호출)
	//
	public void EnterChallengeContinue()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same guard chain again; the win count sent is whatever CurrentChallengeInfo holds at the
		// moment of the call.
		if (SingletonGO<UserAccount>.Instance == null || SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType) == true)
		{
			return;
		}

		string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
		int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;
		// Continue events go to IGAWorksManager per type and to Unity Analytics for every type;
		// Firebase gets none.
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeHeroContinue");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroContinue(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeOpartsContinue");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsContinue(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeCharContinue");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeCharContinue(winnerCount);
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[IGAWorks] ChallengeColaboContinue");
			MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboContinue(winnerCount);
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterChallengeContinue");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeContinue", new Dictionary<string, object>()
		{
			{"Type", challengeType },
			{"WinnerCount", winnerCount }
		});
	}

	//
	// 챕터(TR)
	//
	public void StoryBook()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] VisitStoryBook");
		// Story book entry is the only story screen sent to IGAWorksManager.
		MonoSingleton<IGAWorksManager>.Instance.VisitStoryBook();

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_book");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_book");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryBook");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryBook");
	}

	public void StoryChapter()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_chapter");
		// Chapter screen marker; Firebase and Unity Analytics only.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_chapter");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryChapter");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryChapter");
	}

	//
	// 스테이지 시작(호출시점은 StoryPlay가 진입하기 직전)
	//
	public void StoryPlay()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_play");
		// Screen marker only; the chapter, stage and star details go through StoryPlayBegin.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_play");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryPlay");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlay");
	}

	//
	// 스테이지 종료(호출시점은 StoryResult가 진입한)
	//
	public void StoryResult()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_result");
		// Screen marker paired with StoryPlayResult, which carries win, turns and stars.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_result");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryResult");
	}

	public void StoryReplay()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_ingame_replay");
		// Replay from inside a stage; the Firebase name scr_story_ingame_replay marks it as
		// in-game rather than from the result screen.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_ingame_replay");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryReplay");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryReplay");
	}

	//
	// 다음 스테이지 도전(Start시 호출)
	//
	public void StoryNextPlay()
	{
		if( this.EnableToAnalytics == false )
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_story_result_playnext");
		// Play-next from the result screen, named scr_story_result_playnext in Firebase.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_result_playnext");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryNextPlay");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryNextPlay");
	}

	//
	// shopGoods(SG)
	//
	public void EnterGoodsShop(int category)
	{
		if( this.EnableToAnalytics == false )
		{
			return;
		}

		// 카테고리별 전송
		if (category == 2)
		{
			// Only categories 2, 3 and 4 are mapped; any other value sends nothing at all. Each
			// mapped category has its own Firebase event and shares one EnterGoodsShop Unity event
			// whose Category field names the currency.
			DebugUtils.Log("[FireBase] scr_gshop_marblegem");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_marblegem");

			DebugUtils.Log("[Unity Analytics] ShopGoods --> MarbleGem");
			MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop", "Category", "MarbleGem");
		}
		else
		if(category == 3)
		{
			DebugUtils.Log("[FireBase] scr_gshop_gold");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_gold");

			DebugUtils.Log("[Unity Analytics] ShopGoods --> Gold");
			MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop", "Category", "Gold");
		}
		else
		if(category == 4)
		{
			DebugUtils.Log("[FireBase] scr_gshop_balloon");
			MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_balloon");

			DebugUtils.Log("[Unity Analytics] ShopGoods --> Balloon");
			MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop", "Category", "Balloon");
		}
	}

	//
	// Shop(SHOP)
	//
	public void EnterShop(int category)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Categories 0, 3, 4 and 5 are mapped and any other value falls through the switch without
		// an event. Only the black market category 5 also notifies IGAWorksManager.
		switch (category)
		{
			case 0:     // 카테고리 0('오늘의 추천'은 '캐릭터 아이템 상자' 카테고리)
				DebugUtils.Log("[FireBase] scr_shop_candidate");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_candidate");

				DebugUtils.Log("[Unity Analytics] Category --> Candidate");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop", "Category", "Candidate");
				break;
			case 3:     // 카테고리 3
				DebugUtils.Log("[FireBase] scr_shop_char");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_char");

				DebugUtils.Log("[Unity Analytics] Category --> Character");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop", "Category", "Character");
				break;
			case 4:     // 카테고리 4
				DebugUtils.Log("[FireBase] scr_shop_ooparts");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_ooparts");

				DebugUtils.Log("[Unity Analytics] Category --> Ooparts");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop", "Category", "Ooparts");
				break;
            case 5:     // 카테고리 5 [추가과제]
                DebugUtils.Log("[IGAWorks] VisitBlackMarket");
                // VisitBlackMarket is the only shop visit reported to IGAWorksManager.
                MonoSingleton<IGAWorksManager>.Instance.VisitBlackMarket();

                DebugUtils.Log("[FireBase] scr_shop_blackmarket");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_blackmarket");

				DebugUtils.Log("[Unity Analytics] Category --> BlackMarket");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop", "Category", "BlackMarket");
				break;
		}
	}

	//
	// Paper Mail (MailPopUp())
	//
	public void MailPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_mailbox");
		// The popups from here to CafePopUp each send one Firebase and one Unity event and do not
		// call IGAWorksManager.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_mailbox");

		DebugUtils.Log("[Unity Analytics] MailPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("MailPopUp");
	}

	//
	// Setting PopUp (SettingPopUp())
	//
	public void SettingPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_setting");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_setting");

		DebugUtils.Log("[Unity Analytics] SettingPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("SettingPopUp");
	}

	//
	// Mission PopUp (MissionPopUp())
	//
	public void MissionPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_mission");
		// Mission popup, scr_mission in Firebase.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_mission");

		DebugUtils.Log("[Unity Analytics] MissionPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("MissionPopUp");
	}

	//
	// Achievement PopUp (AchievementPopUp())
	//
	public void AchievementPopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_achievement");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_achievement");

		DebugUtils.Log("[Unity Analytics] AchievementPopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("AchievementPopUp");
	}

	//
	// Notice PopUp (NoticePopUp())
	//
	public void NoticePopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_notice");
		// Notice popup; the pattern is identical to the mail, setting and mission popups.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_notice");

		DebugUtils.Log("[Unity Analytics] NoticePopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("NoticePopUp");
	}

	//
	// Guide PopUp (GuidePopUp())
	//
	public void GuidePopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_guide");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guide");

		DebugUtils.Log("[Unity Analytics] GuidePopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("GuidePopUp");
	}

	//
	// Cafe PopUp (CafePopUp())
	//
	public void CafePopUp()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_café");
		// The Firebase event name contains the non-ASCII character é and is sent exactly as
		// written.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_café");

		DebugUtils.Log("[Unity Analytics] CafePopUp");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CafePopUp");
	}

	//
	// 명예의 전당
	//
	public void EnterAdventure()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Menu entry; the specific hall is reported by EnterAdventureType, which reuses the
		// EnterAdventure Unity event name with an added Type field.
		DebugUtils.Log("[FireBase] scr_explore");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore");

		DebugUtils.Log("[Unity Analytics] EnterAdventure");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure");
	}

	//
	// 명예의 전당 진입
	//
	public void EnterAdventureType(int adventureType)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// The int is cast straight to LobbyUI_AdventureMenu.AdventureMenuType with no range check;
		// a value matching none of the three cases sends nothing.
		switch ((LobbyUI_AdventureMenu.AdventureMenuType)(adventureType))
		{
			case LobbyUI_AdventureMenu.AdventureMenuType.SpaceAdventure:    // 우주 명예의 전당(11)
				DebugUtils.Log("[FireBase] scr_explore_space");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_space");

				DebugUtils.Log("[Unity Analytics] Space");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Space");
				break;
			case LobbyUI_AdventureMenu.AdventureMenuType.RuinsAdventure:    // 유적 명예의 전당(12)
				DebugUtils.Log("[FireBase] scr_explore_historic");
				// The Ruins case is reported as historic in both Firebase and Unity Analytics.
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_historic");

				DebugUtils.Log("[Unity Analytics] EnterExploreHistoric");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Historic");
				break;
			case LobbyUI_AdventureMenu.AdventureMenuType.TimeAdventure:     // 시간 명예의 전당
				DebugUtils.Log("[FireBase] scr_explore_time");
				MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_time");

				DebugUtils.Log("[Unity Analytics] Time");
				MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Time");
				break;
		}
	}

	//
	// 소셜(main_social_menu)
	//
	public void EnterSocial()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_social");
		// Social menu entry; the battle and friend screens below each report their own event.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social");

		DebugUtils.Log("[Unity Analytics] EnterSocial");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocial");
	}

	//
	// 서로의 구슬들(SCSR)
	//
	public void EnterSocialBattle()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_social_battle");
		// Social battle screen entry; the match details go through SocialBegin and SocialResult.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle");

		DebugUtils.Log("[Unity Analytics] EnterSocialBattle");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattle");
	}

	//
	// 서로의 구슬들(SCSR) 대전전
	//
	public void EnterSocialBattlePlay()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_social_battle_play");
		// Marker for starting a social battle, scr_social_battle_play in Firebase.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle_play");

		DebugUtils.Log("[Unity Analytics] EnterSocialBattlePlay");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattlePlay");
	}

	//
	// SCSR(대전후 결과)
	//
	public void EnterSocialBattleResult()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_social_battle_result");
		// Marker for the social battle result screen.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle_result");

		DebugUtils.Log("[Unity Analytics] EnterSocialBattleResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattleResult");
	}

	//
	// 소셜(main_social_menu) - 구슬친구
	//
	public void EnterSocialFriendManage()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] scr_social_friendmng");
		// Friend management screen; Firebase name scr_social_friendmng.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_friendmng");

		DebugUtils.Log("[Unity Analytics] EnterSocialFriendManage");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialFriendManage");
	}

	//
	// 초대-초대하기
	//
	public void EnterSocialInviteFriend()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] scr_social_invitefriend");
		// Invite screen entry; the actual request, accept and reject steps are separate methods
		// further down.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_invitefriend");

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] EnterSocialInviteFriend");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialInviteFriend");
	}
	#endregion

	#region DistributingEvent
	//
	// 캐릭터 장착
	//
	public void DeckEquipCharacter(int userCharIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// 데이터 체크
		//
		UserCharCard tempCharCard = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(userCharIndex);
		// userCharIndex is the player's inventory index, not a table index; it resolves through
		// the inventory slot, the card row by CharIdx and the character row by ResIdx. Any missing
		// link returns before IGAWorksManager, Firebase or Unity Analytics sees anything.
		if (tempCharCard == null)
		{
			return;
		}

		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tempCharCard.CharIdx);
		if (charCardInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] DeckEquipCharacter ------ " + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx));
		// IGAWorksManager receives only the name string resolved through StrMGR, not the grade or
		// level.
		MonoSingleton<IGAWorksManager>.Instance.DeckEquipCharacter(SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx));

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] deck_equip_char");
		DebugUtils.Log("[FireBase] deck_equip_char char_name ************" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx));
		DebugUtils.Log("[FireBase] deck_equip_char char_grade ************" + charCardInfo.Grade);
		DebugUtils.Log("[FireBase] deck_equip_char char_cur_lv ************" + tempCharCard.Level);
		// Grade comes from the card table and level from the player's own card, so the event
		// describes the specific copy being equipped.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("deck_equip_char",
			new Parameter("char_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)),		// 캐릭터 이름
			new Parameter("char_grade", charCardInfo.Grade),													// 캐릭터 등급
			new Parameter("char_cur_lv", tempCharCard.Level)													// 해당 캐릭터의 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DeckEquipCharacter");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipCharacter", new Dictionary<string, object>()
		{
			{"Name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)},
			{"Grade", charCardInfo.Grade},
			{"Level", tempCharCard.Level},
		});
	}

	//
	// 오파츠 장착
	//
	public void DeckEquipOparts(int userOpartsIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}
		//
		// 데이터 체크
		//
		Oopart tempOopartCard = SingletonGO<UserAccount>.Instance.OopartsInven.GetSlotByUserIndex(userOpartsIndex);
		// Same chain for ooparts: inventory slot by user index, then the ooparts row by OpartIdx.
		// No third lookup is needed because the ooparts row carries its own NameStrIdx.
		if (tempOopartCard == null)
		{
			return;
		}

		CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(tempOopartCard.OpartIdx);
		if (oopartInfo == null)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] DeckEquipOparts ------ " + SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx));
		MonoSingleton<IGAWorksManager>.Instance.DeckEquipOparts(SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx));

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] deck_equip_ooparts");
		DebugUtils.Log("[FireBase] deck_equip_ooparts ooparts_name ************" + SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx));
		DebugUtils.Log("[FireBase] deck_equip_ooparts ooparts_grade ************" + oopartInfo.grade);
		DebugUtils.Log("[FireBase] deck_equip_ooparts ooparts_cur_lv ************" + tempOopartCard.Level);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("deck_equip_ooparts",
			new Parameter("ooparts_name", SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx)),	// 오파츠 이름
			new Parameter("ooparts_grade", oopartInfo.grade),												// 오파츠 등급
			new Parameter("ooparts_cur_lv", tempOopartCard.Level)											// 해당 오파츠의 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DeckEquipOparts");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipOparts", new Dictionary<string, object>()
		{
			{"Name", SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx)},
			{"Grade", oopartInfo.grade},
			{"Level", tempOopartCard.Level},
		});
	}

	//
	// 영웅 장착
	//
	public void DeckEquipHero(int userHeroIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Hero equip goes to Firebase and Unity Analytics only, and the hero row's Stars is sent
		// as the grade; the three lookups follow the same silent-return rule.
		CharHero tempCharHero = SingletonGO<UserAccount>.Instance.HeroSkillInven.GetSlotByUserIndex(userHeroIndex);
		if (tempCharHero == null)
		{
			return;
		}

		CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(tempCharHero.HeroIdx);
		if (charHeroInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[FireBase] deck_equip_hero");
		DebugUtils.Log("[FireBase] deck_equip_hero hero_name ************" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx));
		DebugUtils.Log("[FireBase] deck_equip_hero hero_grade ************" + charHeroInfo.Stars);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("deck_equip_hero",
			new Parameter("hero_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)),   // 영웅 이름
			new Parameter("hero_grade", charHeroInfo.Stars)                                                 // 영웅 등급
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DeckEquipHero");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipHero", new Dictionary<string, object>()
		{
			{"Name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)},
			{"Grade", charHeroInfo.Stars}
		});
	}
	#endregion

	#region EnchantMixEvent
	//
	// 캐릭터 강화 완료
	//
	public void ChatacterEnchantResult(int userCharIndex, int resultLevel)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// 데이터 체크
		//
		UserCharCard srcUserCharCard = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(userCharIndex);
		// The level sent is the resultLevel argument, not the card's stored Level, so the caller
		// decides which level is reported.
		if (srcUserCharCard == null)
		{
			return;
		}

		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(srcUserCharCard.CharIdx);
		if (charCardInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] char_lvup");
		DebugUtils.Log("[Firebase] char_lvup char_name **************" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx));
		DebugUtils.Log("[Firebase] char_lvup char_grade **************" + charCardInfo.Grade);
		DebugUtils.Log("[Firebase] char_lvup char_result_lv **********" + resultLevel);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("char_lvup",
			new Parameter("char_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)),    // 캐릭터 이름
			new Parameter("char_grade", charCardInfo.Grade),                                                // 캐릭터 등급
			new Parameter("char_result_lv", resultLevel)                                                    // 이벤트 결과(강화) 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] ChatacterEnchantResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterEnchantResult", new Dictionary<string, object>()
		{
			{"Name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)},
			{"Grade", charCardInfo.Grade},
			{"Level", resultLevel},
		});
	}

	//
	// 캐릭터 합성 완료
	//
	public void ChatacterComposeResult(List<int> materials, UserCharCard charCard)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Exactly two material indices are required; any other count, a null list or a null result
		// card sends nothing. The materials are inventory user indices, so both source cards must
		// still be in the inventory when this runs, or the lookups return null and the event is
		// dropped.
		if (materials == null || materials.Count != 2 || charCard == null)
		{
			return;
		}

		//
		// 데이터 체크
		//
		UserCharCard sourceCard1 = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(materials[0]);
		UserCharCard sourceCard2 = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(materials[1]);
		if (sourceCard1 == null || sourceCard2 == null)
		{
			return;
		}

		CCharCardInfo sourceCharCardInfo1 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(sourceCard1.CharIdx);
		CCharCardInfo sourceCharCardInfo2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(sourceCard2.CharIdx);
		if (sourceCharCardInfo1 == null || sourceCharCardInfo2 == null)
		{
			return;
		}

		CCharInfo sourceChar1 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(sourceCharCardInfo1.ResIdx);
		CCharInfo sourceChar2 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(sourceCharCardInfo2.ResIdx);
		if (sourceChar1 == null || sourceChar2 == null)
		{
			return;
		}

		// The result card is passed in directly, so only its table rows are looked up, not an
		// inventory slot.
		CCharCardInfo resultCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCard.CharIdx);
		if (resultCharCardInfo == null)
		{
			return;
		}

		CCharInfo resultChar = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(resultCharCardInfo.ResIdx);
		if (resultChar == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] char_synth");
		DebugUtils.Log("[Firebase] char_synth Grade *********" + resultCharCardInfo.Grade);
		DebugUtils.Log("[Firebase] char_synth src1 ************" + SingletonGO<StrMGR>.Instance.GetString(sourceChar1.CharNameStrIdx));
		DebugUtils.Log("[Firebase] char_synth src2 ************" + SingletonGO<StrMGR>.Instance.GetString(sourceChar2.CharNameStrIdx));
		DebugUtils.Log("[Firebase] char_synth dst *************" + SingletonGO<StrMGR>.Instance.GetString(resultChar.CharNameStrIdx));
		// Five lookups feed this one event; Firebase and Unity Analytics receive the same three
		// names and the result grade under different keys.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("char_synth",
			new Parameter("char_dst_grade", resultCharCardInfo.Grade),
			new Parameter("char_src1_name", SingletonGO<StrMGR>.Instance.GetString(sourceChar1.CharNameStrIdx)),    // 합성된 카드(캐릭터)의 이름
			new Parameter("char_src2_name", SingletonGO<StrMGR>.Instance.GetString(sourceChar2.CharNameStrIdx)),    // 합성된 카드(캐릭터)의 이름
			new Parameter("char_dst_name", SingletonGO<StrMGR>.Instance.GetString(resultChar.CharNameStrIdx))       // 합성에 의해 획득한 카드(캐릭터)의 이름
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] ChatacterComposeResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterComposeResult", new Dictionary<string, object>()
		{
			{"MaterialName1", SingletonGO<StrMGR>.Instance.GetString(sourceChar1.CharNameStrIdx)},
			{"MaterialName2", SingletonGO<StrMGR>.Instance.GetString(sourceChar2.CharNameStrIdx)},
			{"ComposeName", SingletonGO<StrMGR>.Instance.GetString(resultChar.CharNameStrIdx)},
			{"ComposeGrade", resultCharCardInfo.Grade},
		});
	}

	//
	// 오파츠 강화 완료
	//
	public void OpartsEnchantResult(bool success, int targetOpartsIndex, int targetOpartsLevel, int materialOpartsIndex, int materialOpartsLevel)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// 데이터 체크
		//
		CCharOopartsInfo targetOparts = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(targetOpartsIndex);
		// Both indices here are ooparts table indices, not inventory indices, and both levels come
		// from the caller. Success becomes 1 or -1 for Firebase and stays a bool for Unity
		// Analytics.
		if (targetOparts == null)
		{
			return;
		}

		CCharOopartsInfo materialOparts = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materialOpartsIndex);
		if (materialOparts == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] ooparts_lvup");
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_name ****************" + SingletonGO<StrMGR>.Instance.GetString(targetOparts.NameStrIdx));
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_grade ***************" + targetOparts.grade);
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_cur_lv **************" + targetOpartsLevel);
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_lvup_result *********" + (success ? 1 : -1));
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_src_name ************" + SingletonGO<StrMGR>.Instance.GetString(materialOparts.NameStrIdx));
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_src_grade ***********" + materialOparts.grade);
		DebugUtils.Log("[Firebase] ooparts_lvup ooparts_src_lv **************" + materialOpartsLevel);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("ooparts_lvup",
			new Parameter("ooparts_name", SingletonGO<StrMGR>.Instance.GetString(targetOparts.NameStrIdx)),        // 오파츠 이름
			new Parameter("ooparts_grade", targetOparts.grade),                                                     // 오파츠 등급
			new Parameter("ooparts_cur_lv", targetOpartsLevel),                                                     // 해당 오파츠의 레벨
			new Parameter("ooparts_lvup_result", (success ? 1 : -1)),                                               // 강화 성공여부[성공=1, 실패=-1]
			new Parameter("ooparts_src_name", SingletonGO<StrMGR>.Instance.GetString(materialOparts.NameStrIdx)),   // 재료로 사용한 오파츠 이름
			new Parameter("ooparts_src_grade", materialOparts.grade),                                               // 재료로 사용한 오파츠 등급
			new Parameter("ooparts_src_lv", materialOpartsLevel)                                                    // 재료로 사용한 오파츠 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] OpartsEnchantResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsEnchantResult", new Dictionary<string, object>()
		{
			{"TargetName", SingletonGO<StrMGR>.Instance.GetString(targetOparts.NameStrIdx)},
			{"TargetGrade", targetOparts.grade},
			{"TargetLevel", targetOpartsLevel},
			{"Result", success},
			{"SourceName", SingletonGO<StrMGR>.Instance.GetString(materialOparts.NameStrIdx)},
			{"SourceGrade", materialOparts.grade},
			{"SourceLevel", materialOpartsLevel},
		});
	}

	//
	// 오파츠 합성 완료
	//
	public void OpartsComposeResult(List<int> materials, Oopart resultOpart)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same two-material rule as the character version, but materials[0] and materials[1] go
		// straight into the ooparts table, so the caller must pass table indices rather than
		// inventory indices.
		if (materials == null || materials.Count != 2 || resultOpart == null)
		{
			return;
		}

		//
		// 데이터 체크
		//
		CCharOopartsInfo sourceOparts1 = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materials[0]);
		CCharOopartsInfo sourceOparts2 = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materials[1]);
		if (sourceOparts1 == null|| sourceOparts2==null)
		{
			return;
		}

		// The produced item's OpartIdx selects its table row, which supplies the result name and
		// grade.
		CCharOopartsInfo resultOparts = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(resultOpart.OpartIdx);
		if (resultOparts == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] ooparts_synth");
		DebugUtils.Log("[Firebase] ooparts_synth ooparts_src1_name *********" + SingletonGO<StrMGR>.Instance.GetString(sourceOparts1.NameStrIdx) );
		DebugUtils.Log("[Firebase] ooparts_synth ooparts_src2_name *********" + SingletonGO<StrMGR>.Instance.GetString(sourceOparts2.NameStrIdx));
		DebugUtils.Log("[Firebase] ooparts_synth ooparts_dst_name **********" + SingletonGO<StrMGR>.Instance.GetString(resultOparts.NameStrIdx) );
		DebugUtils.Log("[Firebase] ooparts_synth ooparts_dst_grade *********" + resultOparts.grade);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("ooparts_synth",
			new Parameter("ooparts_src1_name", SingletonGO<StrMGR>.Instance.GetString(sourceOparts1.NameStrIdx)),   // 합성된 오파츠 이름
			new Parameter("ooparts_src2_name", SingletonGO<StrMGR>.Instance.GetString(sourceOparts2.NameStrIdx)),   // 합성된 오파츠 이름
			new Parameter("ooparts_dst_name", SingletonGO<StrMGR>.Instance.GetString(resultOparts.NameStrIdx)),     // 합성에 의해 획득한 오파츠 이름
			new Parameter("ooparts_dst_grade", resultOparts.grade)                                                  // 합성에 의해 획득한 오파츠 등급
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] OpartsComposeResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsComposeResult", new Dictionary<string, object>()
		{
			{"SourceName1", SingletonGO<StrMGR>.Instance.GetString(sourceOparts1.NameStrIdx)},
			{"SourceName2", SingletonGO<StrMGR>.Instance.GetString(sourceOparts2.NameStrIdx)},
			{"TargetName", SingletonGO<StrMGR>.Instance.GetString(resultOparts.NameStrIdx)},
			{"TargetGrade", resultOparts.grade},
		});
	}
	#endregion

	#region DiceEvent
	//
	// 주사위 구입
	//
	public void BuyDice(int diceIndex, int buyGoods)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] DiceBuy");
		// IGAWorksManager is notified before the dice table lookup, so it receives the purchase
		// even when the lookups below fail and Firebase and Unity Analytics get nothing.
		MonoSingleton<IGAWorksManager>.Instance.DiceBuy(diceIndex);

		//
		// 데이터 체크
		//
		CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
		if (diceInfo == null)
		{
			return;
		}

		// The resource dice row is only checked for existence; its contents are not read below,
		// but a missing row still cancels the Firebase and Unity events.
		CResDIceInfo resDiceInfoByIdx = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
		if (resDiceInfoByIdx == null)
		{
			return;
		}

		// 구입한 재화에 따른 가격 설정
		long buyPrice = buyGoods == (int)eRES_TYPE.GEM ? diceInfo.BuyPriceCashe : diceInfo.BuyPriceGold;

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] dice_buy");
		// buyGoods equal to eRES_TYPE.GEM picks BuyPriceCashe and any other value picks
		// BuyPriceGold. Firebase gets the currency reduced to 1 for gem and 2 for anything else,
		// while Unity Analytics receives the raw buyGoods number.
		DebugUtils.Log("[Firebase] 'dice_buy' dice_name -------" + SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx));
		DebugUtils.Log("[Firebase] 'dice_buy' buygoods --------" + (buyGoods == (int)eRES_TYPE.GEM ? 1 : 2));
		DebugUtils.Log("[Firebase] 'dice_buy' buycost ---------" + buyPrice);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("dice_buy",
			new Parameter("dice_name", SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx)),   // 주사위 이름
			new Parameter("buygoods", (buyGoods == (int)eRES_TYPE.GEM ? 1 : 2)),							// 구입에 사용된 재화[재화는 gem으로 고정되어 있으나, 1로 Send하기로 결정됨]
			new Parameter("buycost", buyPrice)                                                              // 구입에 사용된 재화의 양
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] BuyDice");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("BuyDice", new Dictionary<string, object>()
		{
			{"DiceName", SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx)},
			{"Goods", buyGoods},
			{"Cose", buyPrice},
		});
	}

	//
	// 주사위 강화 완료
	//
	public void DiceEnchantResult(int diceIndex, int resultLevel)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] DiceLevelUp");
		// As in BuyDice, IGAWorksManager is told before the table check, so it receives the
		// level-up even when the dice row is missing.
		MonoSingleton<IGAWorksManager>.Instance.DiceLevelUp(diceIndex);

		//
		// 데이터 체크
		//
		CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
		if (diceInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] dice_lvup");
		DebugUtils.Log("[Firebase] 'dice_lvup' dice_name ---- " + SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx));
		DebugUtils.Log("[Firebase] 'dice_lvup' result_lv ----" + resultLevel);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("dice_lvup",
			new Parameter("dice_name", SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx)),    // 주사위 이름
			new Parameter("result_lv", resultLevel)                                                         // 이벤트 결과(강화) 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] DiceEnchantResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DiceEnchantResult", new Dictionary<string, object>()
		{
			{"DiceName", SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx)},
			{"Level", resultLevel},
		});
	}
	#endregion

	#region HeroEvent
	//
	// 영웅 획득
	//
	public void HeroGet(int heroIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] HeroGet");
		// IGAWorksManager receives the raw heroIndex before any lookup; Firebase and Unity
		// Analytics need the hero row and its character row for the name.
		MonoSingleton<IGAWorksManager>.Instance.HeroGet(heroIndex);

		//
		// 데이터 체크
		//
		CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex);
		if (charHeroInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] hero_get");
		DebugUtils.Log("[Firebase] hero_get hero_name *********" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("hero_get", 
			new Parameter("hero_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx))     // 영웅 이름
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] HeroGet");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroGet", new Dictionary<string, object>()
		{
			{"HeroName", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) }
		});
	}

	//
	// 영웅 강화 완료
	//
	public void HeroLevelup(int heroIndex, int level)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] HeroLevelup");
		// heroIndex is a hero table index, the same kind GetHeroName takes; level is reported
		// exactly as passed.
		MonoSingleton<IGAWorksManager>.Instance.HeroLevelup(heroIndex);
		
		//
		// 데이터 체크
		//
		CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex);
		if (charHeroInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'hero_levelup'");
		DebugUtils.Log("[Firebase] 'hero_levelup' hero_name ****" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) );
		DebugUtils.Log("[Firebase] 'hero_levelup' hero_level ****" + level);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("hero_levelup",
			new Parameter("hero_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)),    // 영웅 이름
			new Parameter("hero_level", level)                                                              // 등급 상승시 변경된 레벨
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] HeroGet");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroGet", new Dictionary<string, object>()
		{
			{"HeroName", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) },
			{"Level", level}
		});
	}

	//
	// 영웅 진화 완료
	//
	public void HeroUpgrade(int heroIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] HeroUpgrade");
		// Stars is read from the row for the heroIndex passed in, not from player state, so the
		// grade sent is whatever that row defines.
		MonoSingleton<IGAWorksManager>.Instance.HeroUpgrade(heroIndex);

		//
		// 데이터 체크
		//
		CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex);
		if (charHeroInfo == null)
		{
			return;
		}

		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);
		if (charInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'hero_upgrade'");
		DebugUtils.Log("[Firebase] 'hero_upgrade' hero_name ****" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) );
		DebugUtils.Log("[Firebase] 'hero_upgrade' result_grade ****" + charHeroInfo.Stars);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("hero_upgrade", 
			new Parameter("hero_name", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx)),   // 영웅 이름
			new Parameter("result_grade", charHeroInfo.Stars)                                               // 등급 상승시 변경된 등급
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] HeroGet");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroGet", new Dictionary<string, object>()
		{
			{"HeroName", SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) },
			{"Grade", charHeroInfo.Stars}
		});
	}
	#endregion

	#region StoryEvent
	//
	// 스테이지 시작(호출시점은 StoryPlay가 진입하기 직전)
	//
	public void StoryPlayBegin(int chapterIndex, int stageIndex, int currentStarCount)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] StoryBegin");
		// All three services get chapter, stage and stars unchanged; Firebase names them theme and
		// chapter, so chapterIndex is sent as story_theme_num and stageIndex as story_chapter_num.
		MonoSingleton<IGAWorksManager>.Instance.StoryBegin(chapterIndex, stageIndex, currentStarCount);

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'story_play_begin'");
		DebugUtils.Log("[Firebase] 'story_play_begin' story_theme_num --- " + chapterIndex);
		DebugUtils.Log("[Firebase] 'story_play_begin' story_chapter_num ---" + stageIndex);
		DebugUtils.Log("[Firebase] 'story_play_begin' story_cur_stars ----" + currentStarCount);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("story_play_begin",
			new Parameter("story_theme_num", chapterIndex),     // 시작되는 스테이지의 챕터 번호
			new Parameter("story_chapter_num", stageIndex),     // 시작되는 스테이지 번호
			new Parameter("story_cur_stars", currentStarCount)  // 현재 스테이지 클리어를 위해 필요한 별의 갯수
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryPlayBegin");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlayBegin", new Dictionary<string, object>()
		{
			{"ThemeNum", chapterIndex},
			{"ChapterNum", stageIndex},
			{"StarCount", currentStarCount},
		});
	}

	//
	// 스테이지 종료(호출시점은 StoryResult가 진입한)
	//
	public void StoryPlayResult(int chapterIndex, int stageIndex, bool winner, int clearCondition, int lastTurns, int resultStars)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		if (winner)
		{
			// IGAWorksManager hears only about cleared stages; a loss reaches Firebase and Unity
			// Analytics but not IGAWorksManager.
			DebugUtils.Log("[IGAWorks] StoryClear");
			MonoSingleton<IGAWorksManager>.Instance.StoryClear(chapterIndex, stageIndex, resultStars);
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'story_play_result'");
		DebugUtils.Log("[Firebase] 'story_play_result' story_theme_num ---- " + chapterIndex);
		DebugUtils.Log("[Firebase] 'story_play_result' story_chapter_num --- " + stageIndex);
		// winner becomes 1 or -1 for Firebase and stays a bool for Unity Analytics; the remaining
		// values pass through unchanged.
		DebugUtils.Log("[Firebase] 'story_play_result' story_winlose --- " + (winner ? 1 : -1));
		DebugUtils.Log("[Firebase] 'story_play_result' story_clearcond --- " + clearCondition);
		DebugUtils.Log("[Firebase] 'story_play_result' story_turns ---- " + lastTurns);
		DebugUtils.Log("[Firebase] 'story_play_result' story_result_stars --- " + resultStars);
		MonoSingleton<FirebaseManager>.Instance.LogEvent("story_play_result",
			new Parameter("story_theme_num", chapterIndex),     // 끝나는 스테이지의 챕터 번호
			new Parameter("story_chapter_num", stageIndex),     // 끝나는 스테이지 번호
			new Parameter("story_winlose", (winner ? 1 : -1)),  // 승리[승리 = 1, 패배=-1]
			new Parameter("story_clearcond", clearCondition),   // 끝나는 스테이지의 승리 조건
			new Parameter("story_turns", lastTurns),            // 끝나는 스테이지의 진행 완료 턴
			new Parameter("story_result_stars", resultStars)    // 끝나는 스테이지의 획득한 별의 갯수
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] StoryPlayResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlayResult", new Dictionary<string, object>()
		{
			{"ThemeNum", chapterIndex},
			{"ChapterNum", stageIndex},
			{"Winner", winner},
			{"ClearCondition", clearCondition},
			{"Turns", lastTurns},
			{"StarCount", resultStars},
		});
	}
	#endregion

	#region VersusEvent
	//
	// 대전시작
	//
	public void VersusBegin(bool team, CSettingInfo settingInfo, int playerCount, List<int> startItems)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Player count is remapped before sending: any team game becomes 22 regardless of
		// playerCount, a non-team game with one player becomes 0, and other counts pass through,
		// so 4 stays 4. Unity Analytics receives the same remapped value.
		int firebasePlayerCount = playerCount;
		if (team)
		{
			firebasePlayerCount = 22;   // 2v2:22 --> iOs 규격상 변수명 설정제한 발생, [FireBase가 인식 불가한 문자 및 카운터 설정시 오류발생]로 인해 '22'로 변경
		}
		else
		{
			if (playerCount == 1)
			{
				firebasePlayerCount = 0;  // 필드 결투(솔로플레이)모드 : 0명
			}
		}

		// Start item slots default to -1. The loop looks only at how many entries the list has,
		// not their values: two entries give 1, 1, -1, and entries past the third change nothing.
		// A null or empty list leaves all three at -1.
		int startItem1 = -1;
		int startItem2 = -1;
		int startItem3 = -1;
		if (startItems != null)
		{
			for (int i = 0; i < startItems.Count; i++)
			{
				if (i == 0)
				{
					startItem1 = 1;
				}

				if (i == 1)
				{
					startItem2 = 1;
				}

				if (i == 2)
				{
					startItem3 = 1;
				}
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'versus_begin'");
		// settingInfo supplies arena number and map size and is read without a null check, so
		// callers must pass a non-null setting.
		DebugUtils.Log("[Firebase] 'versus_begin' vs_arena_num ********" + settingInfo.StageNum );
		DebugUtils.Log("[Firebase] 'versus_begin' vs_mapsize ***********" + settingInfo.MapSize );
		DebugUtils.Log("[Firebase] 'versus_begin' vs_players ***********" + firebasePlayerCount );
		DebugUtils.Log("[Firebase] 'versus_begin' vs_startitem1 ********" + startItem1 );
		DebugUtils.Log("[Firebase] 'versus_begin' vs_startitem2 ********" + startItem2  );
		DebugUtils.Log("[Firebase] 'versus_begin' vs_startitem3 ********" + startItem3  );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("versus_begin",
			new Parameter("vs_arena_num", settingInfo.StageNum),    // 명예의 전당 번호
			new Parameter("vs_mapsize", settingInfo.MapSize),       // 맵 크기
			new Parameter("vs_players", firebasePlayerCount),       // 플레이어 수
			new Parameter("vs_startitem1", startItem1),             // 시작 선택아이템 1
			new Parameter("vs_startitem2", startItem2),             // 시작 선택아이템 2
			new Parameter("vs_startitem3", startItem3)              // 시작 선택아이템 3
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] VersusBegin");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("VersusBegin", new Dictionary<string, object>()
		{
			{"ArenaNum", settingInfo.StageNum},
			{"MapSize", settingInfo.MapSize},
			{"PlayerCount", firebasePlayerCount},
			{"StartItem1", startItem1},
			{"StartItem2", startItem2},
			{"StartItem3", startItem3},
		});
	}

	//
	// 대전결과
	//
	public void VersusResult(bool team, CSettingInfo settingInfo, int playerCount, bool winner, int clearCondition, int lastTurns, int playTime)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same player-count remap as VersusBegin, so given the same team flag and count the begin
		// and result events carry matching player values.
		int firebasePlayerCount = playerCount;
		if (team)
		{
			firebasePlayerCount = 22;   // 2v2:22 --> iOs 규격상 변수명 설정제한 발생, [FireBase가 인식 불가한 문자 및 카운터 설정시 오류발생]로 인해 '22'로 변경
		}
		else
		{
			if (playerCount == 1)
			{
				firebasePlayerCount = 0;  // 필드 결투(솔로플레이)모드 : 0명
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'versus_result'");
		DebugUtils.Log("[Firebase] 'versus_result' vs_arena_num ---------" + settingInfo.StageNum );
		DebugUtils.Log("[Firebase] 'versus_result' vs_players ---------" + firebasePlayerCount );
		DebugUtils.Log("[Firebase] 'versus_result' vs_mapsize ---------" + settingInfo.MapSize );
		// winner becomes 1 or -1 for Firebase; lastTurns and playTime are passed through with no
		// unit conversion.
		DebugUtils.Log("[Firebase] 'versus_result' vs_winlose --------" + (winner ? 1 : -1) );
		DebugUtils.Log("[Firebase] 'versus_result' vs_clearcond ------" + clearCondition );
		DebugUtils.Log("[Firebase] 'versus_result' vs_turns ---------" + lastTurns );
		DebugUtils.Log("[Firebase] 'versus_result' vs_playtime_sec ------" + playTime );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("versus_result",
			new Parameter("vs_arena_num", settingInfo.StageNum),    // 명예의 전당 번호
			new Parameter("vs_players", firebasePlayerCount),       // 플레이어 수
			new Parameter("vs_mapsize", settingInfo.MapSize),       // 맵 크기
			new Parameter("vs_winlose", (winner ? 1 : -1)),         // 승리[승리 = 1, 패배=-1]
			new Parameter("vs_clearcond", clearCondition),          // 끝나는 대전의 승리 조건
			new Parameter("vs_turns", lastTurns),                   // 끝나는 대전의 진행 완료 턴
			new Parameter("vs_playtime_sec", playTime)              // 끝나는 대전의 플레이 시간
		);

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] VersusResult");
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("VersusResult", new Dictionary<string, object>()
		{
			{"ArenaNum", settingInfo.StageNum},
			{"MapSize", settingInfo.MapSize},
			{"PlayerCount", firebasePlayerCount},
			{"Winner", winner},
			{"ClearCondition", clearCondition},
			{"Turns", lastTurns},
			{"PlayTime", playTime},
		});
	}
	#endregion

	#region Battle
	/// <summary>
	/// Reward modes handed to IGAWorksManager by RewardFromChest. Invalid is 0 and the rest count
	/// up from it, so WaitingTime is 1, Key 2 and Gem 3; inserting a member shifts every later
	/// number.
	/// </summary>
	public enum eBattleChestRewardMode
	{
		Invalid = 0,
		WaitingTime,
		Key,
		Gem,
	}

	//
	// [로비 이탈] 크리스탈 열기 --> 크리스탈 보상(대전) / IGAWorks 상용화 항목
	//
	public void BeginChestOpening()
	{
		// Uses the positive form of the gate and reports only to IGAWorksManager; Firebase and
		// Unity Analytics get no chest events.
		if (this.EnableToAnalytics)
		{
			DebugUtils.Log("[IGAWorks] BeginChestOpening");
			MonoSingleton<IGAWorksManager>.Instance.BeginChestOpening();
		}
	}

	//
	// [로비 접속] 크리스탈 열기 --> 크리스탈 보상(대전) / IGAWorks 상용화 항목
	//
	public void RewardFromChest(AnalyticsManager.eBattleChestRewardMode mode)
	{
		if (this.EnableToAnalytics)
		{
			DebugUtils.Log("[IGAWorks] RewardFromChest");
			// The mode is handed over unchanged, including Invalid.
			MonoSingleton<IGAWorksManager>.Instance.RewardFromChest(mode);
		}
	}
	#endregion

	#region BattleEvent
	//
	// 도전시작
	//
	public void ChallengeBegin()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 체크
		CChallengeKindInfo tempChallengeKindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
		// Everything comes from UserAccount.CurrentChallengeInfo and the challenge-kind row for
		// its ChallengeKindIndex; only a missing kind row stops the method, so
		// CurrentChallengeInfo must be set before the call.
		if (tempChallengeKindInfo == null)
		{
			return;
		}

		//
		// FireBase
		//
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_HERO") == true)
		{
			// Only the hero and collabo branches send a hero name, taken from the kind row's
			// BasicHeroIdx as a resource index through GetResHeroName. Event and parameter names
			// are literal strings, so any edit produces a differently named event.
			DebugUtils.Log("[Firebase] chall_hero_beign");
			DebugUtils.Log("[Firebase] chall_hero_beign chero_hero_name ----" + GetResHeroName(tempChallengeKindInfo.BasicHeroIdx));
			DebugUtils.Log("[Firebase] chall_hero_beign chero_lose_cnt ------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount);
			DebugUtils.Log("[Firebase] chall_hero_beign cchar_win_cnt -------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount);
			DebugUtils.Log("[Firebase] chall_hero_beign enter_cost ---------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost);
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_hero_beign",
				new Parameter("chero_hero_name", GetResHeroName(tempChallengeKindInfo.BasicHeroIdx)),	// [RES_HERO_XXXXX]xxxxx
				new Parameter("chero_lose_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount),
				new Parameter("cchar_win_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount),
				new Parameter("enter_cost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[Firebase] chall_ooparts_beign");
			DebugUtils.Log("[Firebase] chall_ooparts_beign cooparts_lose_cnt ---" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount);
			DebugUtils.Log("[Firebase] chall_ooparts_beign cooparts_win_cnt ----" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount);
			DebugUtils.Log("[Firebase] chall_ooparts_beign enter_costcost ------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost);
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_ooparts_beign", 
				new Parameter("cooparts_lose_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount),
				new Parameter("cooparts_win_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount),
				new Parameter("enter_costcost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[Firebase] chall_char_beign");
			DebugUtils.Log("[Firebase] chall_char_beign cchar_lose_cnt ----" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount);
			DebugUtils.Log("[Firebase] chall_char_beign cchar_win_cnt -----" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount);
			DebugUtils.Log("[Firebase] chall_char_beign enter_cost --------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost);
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_char_beign", 
				new Parameter("cchar_lose_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount),
				new Parameter("cchar_win_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount),
				new Parameter("enter_cost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[Firebase] chall_collabo_beign");
			DebugUtils.Log("[Firebase] chall_collabo_beign ccollabo_hero_name -----" + GetResHeroName(tempChallengeKindInfo.BasicHeroIdx));
			DebugUtils.Log("[Firebase] chall_collabo_beign ccollabo_lose_cnt ------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount);
			DebugUtils.Log("[Firebase] chall_collabo_beign ccollabo_win_cnt -------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount);
			DebugUtils.Log("[Firebase] chall_collabo_beign enter_cost ------------" + SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost);
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_collabo_beign",
				new Parameter("ccollabo_hero_name", GetResHeroName(tempChallengeKindInfo.BasicHeroIdx)), // [RES_HERO_XXXXX]xxxxx
				new Parameter("ccollabo_lose_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount),
				new Parameter("ccollabo_win_cnt", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount),
				new Parameter("enter_cost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost)
			);
		}

		//
		// Unity Analytics
		//
		DebugUtils.Log("[Unity Analytics] ChallengeBegin");
		// Unity Analytics gets one ChallengeBegin event for every type, including unknown ones;
		// its hero name is resolved from CurrentChallengeInfo.BasicHeroIdx.
		MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChallengeBegin", new Dictionary<string, object>()
		{
			{"ChallengeType", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType},
			{"WinnerCount", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount},
			{"LoseCount", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount},
			{"EnterCost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost},
			{"Heroname", GetResHeroName(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.BasicHeroIdx)},  // [RES_HERO_XXXXX]xxxxx
		});
	}

	//
	// 도전결과
	//
	public void ChallengeResult(ChallengeResultInfo resultInfo)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// The result fields are copied once and used only by the Firebase events below; this
		// method sends nothing to Unity Analytics or IGAWorksManager, and an unknown type sends
		// nothing at all.
		bool isWin = resultInfo.IsWin;                  // 승리/패배
		int resultType = resultInfo.ResultType;         // 승패조건(0 : 그 외, 1 : 상대라이프 0, 2 : 상대죽음, 3 : 시간초과)
		int lastTurn = resultInfo.LastTurn;             // 남은 턴
		int playTime = resultInfo.PlayTime;             // 플레이 시간

		// 데이터 체크
		CChallengeKindInfo tempChallengeKindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
		if (tempChallengeKindInfo == null)
		{
			return;
		}

		//
		// FireBase
		//
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_HERO") == true)
		{
			// Up to two selected ooparts are read from SelectOopartsIndices; a null array or a
			// missing slot leaves -1, which is still passed to GetOpartsName. An array of length 1
			// gives its first element and -1.
			int opartsIndex1 = -1;
			if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices != null)
			{
				if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices.Length > 0)
				{
					opartsIndex1 = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices[0];
				}
			}

			int opartsIndex2 = -1;
			if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices != null)
			{
				if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices.Length > 1)
				{
					opartsIndex2 = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectOopartsIndices[1];
				}
			}

			DebugUtils.Log("[Firebase] chall_hero_result");
			DebugUtils.Log("[Firebase] chall_hero_result chero_hero_name --------" + GetResHeroName(tempChallengeKindInfo.BasicHeroIdx));
			// On a loss the lose count is sent as LoseCount + 1, on a win unchanged, so a stored 2
			// is sent as 3 after a loss. The same rule repeats in every branch.
			DebugUtils.Log("[Firebase] chall_hero_result cchar_lose_cnt ---------" + (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1));
			DebugUtils.Log("[Firebase] chall_hero_result cchar_choose_hero_name --" + GetHeroName(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectHeroIndex));
			DebugUtils.Log("[Firebase] chall_hero_result cchar_choose_ooparts1_name -" + GetOpartsName(opartsIndex1));
			DebugUtils.Log("[Firebase] chall_hero_result cchar_choose_ooparts2_name -" + GetOpartsName(opartsIndex2));
			DebugUtils.Log("[Firebase] chall_hero_result chero_winlose ---------" + (isWin ? 1 : -1));
			DebugUtils.Log("[Firebase] chall_hero_result chero_clearcond ---------" + resultType);
			DebugUtils.Log("[Firebase] chall_hero_result chero_turns ---------" + lastTurn);
			DebugUtils.Log("[Firebase] chall_hero_result chero_playtime_sec ---------" + playTime);
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_hero_result",
				new Parameter("chero_hero_name", GetResHeroName(tempChallengeKindInfo.BasicHeroIdx)),			// [RES_HERO_XXXXX]xxxxx
				new Parameter("cchar_lose_cnt", (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1)),
				new Parameter("cchar_choose_hero_name", GetHeroName(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectHeroIndex)),         // [RES_HERO_XXXXX]xxxxx
				new Parameter("cchar_choose_ooparts1_name", GetOpartsName(opartsIndex1)),								// [RES_OOPARTS_XXXXX]xxxxx
				new Parameter("cchar_choose_ooparts2_name", GetOpartsName(opartsIndex2)),								// [RES_OOPARTS_XXXXX]xxxxx
				new Parameter("chero_winlose", (isWin ? 1 : -1)),
				new Parameter("chero_clearcond", resultType),
				new Parameter("chero_turns", lastTurn),
				new Parameter("chero_playtime_sec", playTime)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS") == true)
		{
			DebugUtils.Log("[Firebase] chall_ooparts_result");
			DebugUtils.Log("[Firebase] chall_ooparts_result cooparts_lose_cnt ---" + (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1) );
			DebugUtils.Log("[Firebase] chall_ooparts_result cooparts_winlose ----" + (isWin ? 1 : -1) );
			DebugUtils.Log("[Firebase] chall_ooparts_result cooparts_clearcond ---" + resultType );
			DebugUtils.Log("[Firebase] chall_ooparts_result cooparts_turns ---" + lastTurn );
			DebugUtils.Log("[Firebase] chall_ooparts_result cooparts_playtime_sec --" + playTime );
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_ooparts_result",
				new Parameter("cooparts_lose_cnt", (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1)),
				new Parameter("cooparts_winlose", (isWin ? 1 : -1)),
				new Parameter("cooparts_clearcond", resultType),
				new Parameter("cooparts_turns", lastTurn),
				new Parameter("cooparts_playtime_sec", playTime)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR") == true)
		{
			DebugUtils.Log("[Firebase] chall_char_result");
			DebugUtils.Log("[Firebase] chall_char_result cchar_lose_cnt ---" + (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1) );
			DebugUtils.Log("[Firebase] chall_char_result cchar_winlose ----" + (isWin ? 1 : -1) );
			DebugUtils.Log("[Firebase] chall_char_result cchar_clearcond ---" + resultType );
			DebugUtils.Log("[Firebase] chall_char_result cchar_turns ---" + lastTurn );
			DebugUtils.Log("[Firebase] chall_char_result cchar_playtime_sec ---" + playTime );
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_char_result",
				new Parameter("cchar_lose_cnt", (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1)),
				new Parameter("cchar_winlose", (isWin ? 1 : -1)),
				new Parameter("cchar_clearcond", resultType),
				new Parameter("cchar_turns", lastTurn),
				new Parameter("cchar_playtime_sec", playTime)
			);
		}
		else
		if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO") == true)
		{
			DebugUtils.Log("[Firebase] chall_collabo_result");
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_name -------" + GetResHeroName(tempChallengeKindInfo.BasicHeroIdx)); // [RES_HERO_XXXXX]xxxxx
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_lose_cnt ---" + (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1) );
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_winlose ----" + (isWin ? 1 : -1) );
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_clearcond ---" + resultType );
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_turns ---" + lastTurn );
			DebugUtils.Log("[Firebase] chall_collabo_result ccollabo_playtime_sec --" + playTime );
			MonoSingleton<FirebaseManager>.Instance.LogEvent("chall_collabo_result",
				new Parameter("ccollabo_name", GetResHeroName(tempChallengeKindInfo.BasicHeroIdx)),
				new Parameter("ccollabo_lose_cnt", (isWin ? SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount : SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount + 1)),
				new Parameter("ccollabo_winlose", (isWin ? 1 : -1)),
				new Parameter("ccollabo_clearcond", resultType),
				new Parameter("ccollabo_turns", lastTurn),
				new Parameter("ccollabo_playtime_sec", playTime)
			);
		}
	}
	#endregion

	#region AdventureEvent
	//
	// 명탐사 시작
	//
	public void ExploreBegin(int adventureType, int adventureIndex)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 체크
		CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(adventureIndex);
		// Both the adventure row and the player's adventure detail list are required; without
		// either the method returns before IGAWorksManager is called.
		if (adventureInfo == null)
		{
			return;
		}

		if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList == null)
		{
			return;
		}

		// 명예의 전당 타입명
		string type = string.Empty;
		// adventureType is cast to AdventureType; SPACE, HISTORIC and TIME each notify
		// IGAWorksManager and pick a localized title. Any other value leaves type empty and skips
		// IGAWorksManager, but the Firebase event is still sent.
		switch ((AdventureType)adventureType)
		{
			case AdventureType.SPACE:
				// IGAWorks
				DebugUtils.Log("[IGAWorks] 우주 명예의 전당 --------- adventureIndex : " + adventureIndex);
				MonoSingleton<IGAWorksManager>.Instance.ExploreSpace(adventureIndex);

				// 작업정책
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_SPACE");
				break;

			case AdventureType.HISTORIC:
				// IGAWorks
				DebugUtils.Log("[IGAWorks] 유적 명예의 전당 --------- adventureIndex : " + adventureIndex);
				MonoSingleton<IGAWorksManager>.Instance.ExploreHistoric(adventureIndex);

				// 작업정책
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_HISTORIC");
				break;

			case AdventureType.TIME:
				// IGAWorks
				DebugUtils.Log("[IGAWorks] 시간 명예의 전당 --------- adventureIndex : " + adventureIndex);
				MonoSingleton<IGAWorksManager>.Instance.ExploreTime(adventureIndex);

				// 작업정책
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_TIME");
				break;
		}

		// 명예의 전당 개방 요일 데이터 획득
		string day = string.Empty;
		// Linear search for the first detail entry with this adventureIndex. Its NextOpenTime is
		// added as seconds to m_ServerTime, and the weekday from ComUtils.GetWeekDay is joined
		// with a StrMGR string; with no match day stays empty and the event still goes out.
		for (int i = 0; i < SingletonGO<UserAccount>.Instance.m_AdventureDetailList.Count; i++)
		{
			if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].AdventureIdx == adventureIndex)
			{
				day = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString(15, 229);
				break;
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'explore_begin'");
		DebugUtils.Log("[Firebase] 'explore_begin' explore_type_name -------" + type );
		DebugUtils.Log("[Firebase] 'explore_begin' explore_area_name -------" + SingletonGO<StrMGR>.Instance.GetString(adventureInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'explore_begin' explore_dayofweek ------" + day );
		DebugUtils.Log("[Firebase] 'explore_begin' explore_traveltime_min ------" + adventureInfo.TravelTime );
		// Only Firebase receives explore events; TravelTime is sent from the table row as stored.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("explore_begin",
			new Parameter("explore_type_name", type),                                                       // 명예의 전당 이름
			new Parameter("explore_area_name", SingletonGO<StrMGR>.Instance.GetString(adventureInfo.NameStrIdx)),    // 시작하는 명예의 전당의 하위 명예의 전당(지역) 이름
			new Parameter("explore_dayofweek", day),                                                        // 오픈된 요일[월요일 : Sunday, 화요일 : Saturday, 수요일 : Friday, 목요일 : Thursday, 금요일 : Wednesday, 토요일 : Tuesday, 일요일 : Monday]
			new Parameter("explore_traveltime_min", adventureInfo.TravelTime)									// 원정 진행시간(분) = TRAV_XXXXX
		);
	}

	//
	// 명탐사 점프알 사용 완료 후 즉시 완료
	//
	public void ExploreFastComplete(int adventureType, int adventureIndex, int useZem, int remainTime)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 체크
		CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(adventureIndex);
		if (adventureInfo == null)
		{
			return;
		}

		if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList == null)
		{
			return;
		}

		// 명예의 전당 타입명
		string type = string.Empty;
		// Same title mapping as ExploreBegin but with no IGAWorksManager calls; an unknown type
		// leaves the title empty.
		switch ((AdventureType)adventureType)
		{
			case AdventureType.SPACE:
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_SPACE");
				break;

			case AdventureType.HISTORIC:
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_HISTORIC");
				break;

			case AdventureType.TIME:
				type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_TIME");
				break;
		}

		// 명예의 전당 개방 요일 데이터 획득
		string day = string.Empty;
		// Weekday derivation copied from ExploreBegin; the two must change together for the fields
		// to stay comparable.
		for (int i = 0; i < SingletonGO<UserAccount>.Instance.m_AdventureDetailList.Count; i++)
		{
			if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].AdventureIdx == adventureIndex)
			{
				day = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString(15, 229);
				break;
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'explore_fast_complete'");
		DebugUtils.Log("[Firebase] 'explore_fast_complete' explore_type_name -------" + type );
		DebugUtils.Log("[Firebase] 'explore_fast_complete' explore_area_name -------" + SingletonGO<StrMGR>.Instance.GetString(adventureInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'explore_fast_complete' explore_dayofweek ------" + day );
		DebugUtils.Log("[Firebase] 'explore_fast_complete' explore_remaintime_min ------" + remainTime );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("explore_fast_complete",
			new Parameter("explore_type_name", type),                                                       // 명예의 전당 이름
			new Parameter("explore_area_name", SingletonGO<StrMGR>.Instance.GetString(adventureInfo.NameStrIdx)),    // 시작하는 명예의 전당의 하위 명예의 전당(지역) 이름
			new Parameter("explore_dayofweek", day),                                                        // 오픈된 요일[월요일 : Sunday, 화요일 : Saturday, 수요일 : Friday, 목요일 : Thursday, 금요일 : Wednesday, 토요일 : Tuesday, 일요일 : Monday]
			new Parameter("explore_remaintime_min", remainTime)													// 완료시 남아있던 원정 진행시간(분)
		);
	}
	#endregion

	#region ShopEvent
	//
	// 상점 구입시도
	//
	public void ShopBuyProductTry(Product product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Firebase only, and product is read without a null check, so callers must pass a non-null
		// product.
		DebugUtils.Log("[Firebase] 'shop_buy_product_try");
		DebugUtils.Log("[Firebase] 'shop_buy_product_try' product_name" + SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx) );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("shop_buy_product_try",
			new Parameter("product_name", SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx))   // 구입하려는 상품의 이름
		);
	}

	//
	// 상점 구입완료
	//
	public void ShopBuyProduct(Product product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// ShopType 1 looks the product up in ShopGoodsData and matches the free gold, balloon and
		// gem package indices; ShopType 2 looks it up in ShopNormalData and matches character or
		// ooparts item types. A missing row, unmatched item or any other ShopType just skips
		// IGAWorksManager.
		if (product.ShopType == 1)  // 일반상점(ShopNormal) : 캐릭터, 오파츠 뽑기 / 특가상점(ShopGoods) : 벌룬, 골드, 잼
		{
			CShopItem tempShopInfo = SingletonGO<TableMGR>.Instance.ShopGoodsData.FindFromProductIdx(product.ProductIdx);
			if (tempShopInfo != null)
			{
				if (tempShopInfo.ItemIdx == (int)ePackageIndex.FREE_GOLD)
				{
					//
					// IGAWorks
					//
					DebugUtils.Log("[IGAWorks] 골드 --------- productIndex : " + product.ProductIdx);
					MonoSingleton<IGAWorksManager>.Instance.BuyGold(product.ProductIdx);
				}
				else
				if (tempShopInfo.ItemIdx == (int)ePackageIndex.FREE_BALLOON)
				{
					//
					// IGAWorks
					//
					DebugUtils.Log("[IGAWorks] 벌룬 --------- productIndex : " + product.ProductIdx);
					MonoSingleton<IGAWorksManager>.Instance.BuyBalloon(product.ProductIdx);
				}
				else
				if (tempShopInfo.ItemIdx == (int)ePackageIndex.FREE_ZEMINFO)
				{
					//
					// IGAWorks
					//
					DebugUtils.Log("[IGAWorks] 젬 --------- productIndex : " + product.ProductIdx);
					MonoSingleton<IGAWorksManager>.Instance.BuyGem(product.ProductIdx);
				}
			}
		}
		else
		if(product.ShopType == 2)   // 일반상점(ShopNormal) : 캐릭터, 오파츠 뽑기 / 특가상점(ShopGoods) : 벌룬, 골드, 잼
		{
			CShopItem tempShopInfo = SingletonGO<TableMGR>.Instance.ShopNormalData.FindFromProductIdx(product.ProductIdx);
			if (tempShopInfo != null)
			{
				// All three ooparts item types, normal, legend and unique, map to the same
				// GachaOparts call.
				if (tempShopInfo.ItemType == (int)eITEM_TYPE.CHAR)
				{
					//
					// IGAWorks
					//
					DebugUtils.Log("[IGAWorks] 캐릭터 뽑기 --------- productIndex : " + product.ProductIdx);
					MonoSingleton<IGAWorksManager>.Instance.GachaCharacter(product.ProductIdx);
				}
				else
				if (tempShopInfo.ItemType == (int)eITEM_TYPE.NORMAL_OPARTS	|| 
					tempShopInfo.ItemType == (int)eITEM_TYPE.LEGEND_OPARTS	|| 
					tempShopInfo.ItemType == (int)eITEM_TYPE.UNIQUE_OPARTS)
				{
					//
					// IGAWorks
					//
					DebugUtils.Log("[IGAWorks] 오파츠 뽑기 --------- productIndex : " + product.ProductIdx);
					MonoSingleton<IGAWorksManager>.Instance.GachaOparts(product.ProductIdx);
				}
			}
		}

		// The Firebase purchase event is sent for every product, whatever the shop type or lookup
		// result.
		DebugUtils.Log("[Firebase] 'shop_buy_product'");
		DebugUtils.Log("[Firebase] 'shop_buy_product' product_name ----" + SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx) );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("shop_buy_product",
			new Parameter("product_name", SingletonGO<StrMGR>.Instance.GetString(product.ProductNameIdx))   // 결과로 받은 상품의 이름
		);
	}
	#endregion

	#region SocialEvent
	//
	// 소셜(main_social_menu)
	//
	public void SocialBegin(bool team, int arenaNum, int mapSize, int playerCount)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] SocialBegin : " + team);
		// IGAWorksManager gets the raw team flag and playerCount; only Firebase receives the
		// remapped count, 22 for team and 0 for solo. No Unity Analytics event is sent for social
		// matches.
		MonoSingleton<IGAWorksManager>.Instance.SocialBegin(team, playerCount);

		int firebasePlayerCount = playerCount;
		if (team)
		{
			firebasePlayerCount = 22;   // 2v2:22 --> iOs 규격상 변수명 설정제한 발생, [FireBase가 인식 불가한 문자 및 카운터 설정시 오류발생]로 인해 '22'로 변경
		}
		else
		{
			if (playerCount == 1)
			{
				firebasePlayerCount = 0;  // 필드 결투(솔로플레이)모드 : 0명
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'socialvs_begin'");
		DebugUtils.Log("[Firebase] 'socialvs_begin' socialvs_arena_num ---" + arenaNum );
		DebugUtils.Log("[Firebase] 'socialvs_begin' socialvs_mapsize -----" + mapSize );
		DebugUtils.Log("[Firebase] 'socialvs_begin' socialvs_players ------" + firebasePlayerCount );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("socialvs_begin",
			new Parameter("socialvs_arena_num", arenaNum),      // 명예의 전당 번호
			new Parameter("socialvs_mapsize", mapSize),         // 맵 크기
			new Parameter("socialvs_players", firebasePlayerCount)       // 플레이어 수
		);
	}

	//
	// 소셜(main_social_menu) 결과
	//
	public void SocialResult(bool team, CSettingInfo settingInfo, int playerCount, bool winner, int clearCondition, int lastTurns, int playTime)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] SocialResult : " + team);
		// Arena number and map size come from settingInfo here, while SocialBegin takes them as
		// plain ints; the player-count remap is the same.
		MonoSingleton<IGAWorksManager>.Instance.SocialResult(team, playerCount);

		int firebasePlayerCount = playerCount;
		if (team)
		{
			firebasePlayerCount = 22;   // 2v2:22 --> iOs 규격상 변수명 설정제한 발생, [FireBase가 인식 불가한 문자 및 카운터 설정시 오류발생]로 인해 '22'로 변경
		}
		else
		{
			if (playerCount == 1)
			{
				firebasePlayerCount = 0;  // 필드 결투(솔로플레이)모드 : 0명
			}
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'socialvs_result'");
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_arena_num --- " + settingInfo.StageNum );
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_players --- " + firebasePlayerCount );
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_mapsize --- " + settingInfo.MapSize );
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_winlose --- " + (winner ? 1 : -1));
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_clearcond --- " + clearCondition );
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_turns --- " + lastTurns );
		DebugUtils.Log("[Firebase] 'socialvs_result' socialvs_playtime_sec --- " + playTime );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("socialvs_result",
			new Parameter("socialvs_arena_num", settingInfo.StageNum),    // 명예의 전당 번호
			new Parameter("socialvs_players", firebasePlayerCount),       // 플레이어 수
			new Parameter("socialvs_mapsize", settingInfo.MapSize),       // 맵 크기
			new Parameter("socialvs_winlose", (winner ? 1 : -1)),         // 승리[승리 = 1, 패배=-1]
			new Parameter("socialvs_clearcond", clearCondition),          // 끝나는 대전의 승리 조건
			new Parameter("socialvs_turns", lastTurns),                   // 끝나는 대전의 진행 완료 턴
			new Parameter("socialvs_playtime_sec", playTime)              // 끝나는 대전의 플레이 시간
		);
	}

	//
	// 친구추가(SocialManage_SearchFriend --> ★친구 추가하기)
	//
	public void SocialSendFriendRequest()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] SocialSendFriendRequest");
		// Friend request, accept and reject each send one IGAWorksManager call and one
		// parameterless Firebase event, with nothing to Unity Analytics.
		MonoSingleton<IGAWorksManager>.Instance.SocialSendFriendRequest();

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'social_send_friendrequest'");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("social_send_friendrequest");
	}

	//
	// 친구신청 수락(SocialManage_ReceiveFriendRequest --> List [UI_SocialManage_Item_ReceiveFriendRequest] --> ★수락)
	//
	public void SocialAcceptFriend()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] SocialAcceptFriend");
		MonoSingleton<IGAWorksManager>.Instance.SocialAcceptFriend();

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'social_accept_friend'");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("social_accept_friend");
	}

	//
	// 친구신청 거절(SocialManage_ReceiveFriendRequest --> List [UI_SocialManage_Item_ReceiveFriendRequest] --> ★거절)
	//
	public void SocialRejectFriend()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] SocialRejectFriend");
		MonoSingleton<IGAWorksManager>.Instance.SocialRejectFriend();

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'social_reject_friend'");
		MonoSingleton<FirebaseManager>.Instance.LogEvent("social_reject_friend");
	}
	#endregion

	#region BlackMarketEvent
	/// <summary>
	/// 블랙마켓 구입 시도
	/// </summary>
	public void BlackMarketBuyTry(BlackShopProduct product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 획득
		CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(product.ItemIdx);
		// The item row is looked up by product.ItemIdx only for its name; the grade is
		// product.Rarity converted with ToString, so Firebase receives the rarity as text.
		if (itemInfo == null)
		{
			return;
		}


		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item_try'");
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item_try' item_name -------" + SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item_try' item_grade ---------" + product.Rarity.ToString() );
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item_try' item_cnt -----" + product.ItemCnt );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("blackmarket_buy_item_try",
			new Parameter("item_name", SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx)),    // 구입을 시도한 아이템의 이름
			new Parameter("item_grade", product.Rarity.ToString()),     // 구입을 시도한 아이템의 등급
			new Parameter("item_cnt", product.ItemCnt)      // 구입하려는 아이템의 개수(상품의 구성이 38,700~6.8<코인 종류>인 새미의 선물 뭉치 상품일 시, 코인이 소진될때까지 계속 뽑는다. --> 구입시 사용되는 재화가 아닌 보상값 입니다.)
		);
	}

	/// <summary>
	/// 블랙마켓 구입 완료
	/// </summary>
	public void BlackMarketBuy(BlackShopProduct product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 획득
		CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(product.ItemIdx);
		// Same lookup and payload as BlackMarketBuyTry; only the Firebase event name differs.
		if (itemInfo == null)
		{
			return;
		}


		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item'");
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item' item_name --------" + SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item' item_grade --------" + product.Rarity.ToString() );
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item' item_cnt -------" + product.ItemCnt );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("blackmarket_buy_item",
			new Parameter("item_name", SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx)),    // 구입한 아이템의 이름
			new Parameter("item_grade", product.Rarity.ToString()),     // 구입한 아이템의 등급
			new Parameter("item_cnt", product.ItemCnt)      // 구입한 아이템의 개수(상품의 구성이 38,700~6.8<코인 종류>인 새미의 선물 뭉치 상품일 시, 코인이 소진될때까지 계속 뽑는다. --> 구입시 사용되는 재화가 아닌 보상값 입니다.)
		);
	}

	/// <summary>
	/// 블랙마켓 갱신
	/// </summary>
	public void BlackMarketRefresh(int refreshCount)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'blackmarket_refresh'");
		DebugUtils.Log("[Firebase] 'blackmarket_refresh' refresh_cnt -------" + refreshCount );
		// refreshCount is forwarded as given, with no bucketing.
		MonoSingleton<FirebaseManager>.Instance.LogEvent("blackmarket_refresh", 
			new Parameter("refresh_cnt", refreshCount)  // 갱신 횟수
		);
	}
	#endregion

	#region PeriodItemBuy
	/// <summary>
	/// 기간제 아이템 획득 시도
	/// </summary>
	public void PeriodItemBuyTry(WebResponseShopList.RentalProducts product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 획득
		CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(product.ItemIdx);
		// Rental products are read as ooparts: product.ItemIdx is looked up in the ooparts table,
		// and an ItemIdx with no ooparts row skips the event. The grade is sent as a string here,
		// unlike the other ooparts events.
		if (oopartInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'perioditem_buy_item_try'");
		DebugUtils.Log("[Firebase] 'perioditem_buy_item_try' item_name --------" + SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'perioditem_buy_item_try' item_grade-------" + oopartInfo.grade );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("perioditem_buy_item_try",
			new Parameter("item_name", SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx)),  // 획득을 시도한 아이템(오파츠)의 이름
			new Parameter("item_grade", oopartInfo.grade.ToString())               // 획득을 시도한 아이템(오파츠)의 등급
		);
	}

	/// <summary>
	/// 기간제 아이템 획득 완료
	/// </summary>
	public void PeriodItemBuy(WebResponseShopList.RentalProducts product)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// 데이터 획득
		CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(product.ItemIdx);
		// Same lookup and payload as PeriodItemBuyTry; only the Firebase event name changes.
		if (oopartInfo == null)
		{
			return;
		}

		//
		// Firebase
		//
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item'");
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item' item_name -------" + SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx) );
		DebugUtils.Log("[Firebase] 'blackmarket_buy_item' item_grade -------" + oopartInfo.grade );
		MonoSingleton<FirebaseManager>.Instance.LogEvent("perioditem_buy_item", 
			new Parameter("item_name", SingletonGO<StrMGR>.Instance.GetString(oopartInfo.NameStrIdx)),    // 획득한 아이템(오파츠)의 이름
			new Parameter("item_grade", oopartInfo.grade.ToString())               // 획득한 아이템(오파츠)의 등급
		);
	}
	#endregion

	#region SetUserProperty
	public void UserPropertyCharMaxGrade(int grade)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Firebase receives the grade as a string user property, while IGAWorksManager gets the
		// int under targeting key max1.
		DebugUtils.Log("[FireBase] char_max_grade ---------- " + grade);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("char_max_grade", grade.ToString());		// 캐릭터의 최고 획득 등급

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- max1 : " + grade);
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("max1", grade);	// 내 최고 캐릭터 등급

		// The collabo scan is wrapped in try/catch, so an exception there is logged as a warning
		// and swallowed; the two grade reports above have already been sent by then.
		try
		{
			if ( SingletonGO<UserAccount>.Instance != null && SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory != null )
			{
				List<UserCharCard> collaboList = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot;
				if ( collaboList != null )
				{
					int hasCollabo = 0;
					// Stops at the first owned card whose table Type is COLLABO and sets the flag
					// to 1; otherwise it stays 0. Cards without a table row are skipped, and the
					// flag is sent only when the inventory list exists.
					for ( int i = 0; i < collaboList.Count; ++i )
					{
						CCharCardInfo charCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(collaboList[i].CharIdx);
						if( charCard != null )
						{
							if(charCard.Type == (int)eCHAR_ITEM_TYPE.COLLABO )	// 콜라보 타입 획득 여부 확인
                            {
								hasCollabo = 1;
								break;
                            }
						}
					}

					DebugUtils.Log("[IGAWorks] SetTargetingData ---------- collabo : " + hasCollabo);
					MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("collabo", hasCollabo);
				}
			}
		}
		catch ( Exception e )
		{
			Debug.LogWarning(e.Message);
		}
	}

	public void UserPropertyHeroMaxGrade(int grade)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] hero_max_grade ---------- " + grade);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("hero_max_grade", grade.ToString());		// 영웅의 최고 획득 등급

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- max3 : " + grade);
		// Hero grade goes to Firebase as hero_max_grade and to IGAWorksManager under max3.
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("max3", grade);	// 내 최고 영웅 등급
	}

	public void UserPropertyOpartsMaxGrade(int grade)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[FireBase] ooparts_max_grade ---------- " + grade);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("ooparts_max_grade", grade.ToString());	// 오파츠의 최고 획득 등급

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- max2 : " + grade);
		// Ooparts grade goes to Firebase as ooparts_max_grade and to IGAWorksManager under max2.
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("max2", grade);	// 내 최고 오파츠 등급
	}

	public void UserPropertyMarbleGem(long marbleGem)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Rounds the gem count down to the nearest bucket for Firebase, with thresholds from 100
		// up to 500000 and 99999999 on top. The checks run top-down, so the first threshold not
		// above the value wins; 4500 becomes 3000, 150000 becomes 100000, and anything below 100,
		// including negatives, becomes 0.
		long newValue = 0;
		if (marbleGem >= 99999999) { newValue = 99999999; }
		else
		if (marbleGem >= 500000) { newValue = 500000; }
		else
		if (marbleGem >= 300000) { newValue = 300000; }
		else
		if (marbleGem >= 200000) { newValue = 200000; }
		else
		if (marbleGem >= 100000) { newValue = 100000; }
		else
		if (marbleGem >= 50000) { newValue = 50000; }
		else
		if (marbleGem >= 30000) { newValue = 30000; }
		else
		if (marbleGem >= 20000) { newValue = 20000; }
		else
		if (marbleGem >= 10000) { newValue = 10000; }
		else
		if (marbleGem >= 7000) { newValue = 7000; }
		else
		if (marbleGem >= 5000) { newValue = 5000; }
		else
		if (marbleGem >= 3000) { newValue = 3000; }
		else
		if (marbleGem >= 2000) { newValue = 2000; }
		else
		if (marbleGem >= 1000) { newValue = 1000; }
		else
		if (marbleGem >= 500) { newValue = 500; }
		else
		if (marbleGem >= 300) { newValue = 300; }
		else
		if (marbleGem >= 100) { newValue = 100; }

		DebugUtils.Log("[FireBase] Marble Gem ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("marblegem", newValue.ToString());		// 보유 재화(구슬)

		// IGAWorksManager gets the unbucketed count cast to int.
		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- marblegem : " + marbleGem);
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("marblegem", (int)marbleGem);		// 광석
	}

	public void UserPropertyGold(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Gold buckets start at 1000 and follow 1, 2, 3, 5, 7 steps per power of ten up to
		// 50000000; 1500000 becomes 1000000 and 999 becomes 0.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 50000000) { newValue = 50000000; }
		else
		if (target >= 20000000) { newValue = 20000000; }
		else
		if (target >= 10000000) { newValue = 10000000; }
		else
		if (target >= 7000000) { newValue = 7000000; }
		else
		if (target >= 5000000) { newValue = 5000000; }
		else
		if (target >= 3000000) { newValue = 3000000; }
		else
		if (target >= 2000000) { newValue = 2000000; }
		else
		if (target >= 1000000) { newValue = 1000000; }
		else
		if (target >= 700000) { newValue = 700000; }
		else
		if (target >= 500000) { newValue = 500000; }
		else
		if (target >= 300000) { newValue = 300000; }
		else
		if (target >= 200000) { newValue = 200000; }
		else
		if (target >= 100000) { newValue = 100000; }
		else
		if (target >= 70000) { newValue = 70000; }
		else
		if (target >= 50000) { newValue = 50000; }
		else
		if (target >= 30000) { newValue = 30000; }
		else
		if (target >= 20000) { newValue = 20000; }
		else
		if (target >= 10000) { newValue = 10000; }
		else
		if (target >= 7000) { newValue = 7000; }
		else
		if (target >= 5000) { newValue = 5000; }
		else
		if (target >= 3000) { newValue = 3000; }
		else
		if (target >= 2000) { newValue = 2000; }
		else
		if (target >= 1000) { newValue = 1000; }

		DebugUtils.Log("[FireBase] Gold ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("gold", newValue.ToString());			// 보유 재화(골드)

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- gold : " + target);
		// As with gems, IGAWorksManager receives the raw gold amount cast to int.
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("gold", (int)target);	// 골드
	}

	public void UserPropertyBalloon(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Balloon buckets start at 5, step by 10 from 10 to 100 and by 100 up to 500; 57 becomes
		// 50 and 4 becomes 0.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 500) { newValue = 500; }
		else
		if (target >= 400) { newValue = 400; }
		else
		if (target >= 300) { newValue = 300; }
		else
		if (target >= 200) { newValue = 200; }
		else
		if (target >= 100) { newValue = 100; }
		else
		if (target >= 90) { newValue = 90; }
		else
		if (target >= 80) { newValue = 80; }
		else
		if (target >= 70) { newValue = 70; }
		else
		if (target >= 60) { newValue = 60; }
		else
		if (target >= 50) { newValue = 50; }
		else
		if (target >= 40) { newValue = 40; }
		else
		if (target >= 30) { newValue = 30; }
		else
		if (target >= 20) { newValue = 20; }
		else
		if (target >= 10) { newValue = 10; }
		else
		if (target >= 5) { newValue = 5; }

		DebugUtils.Log("[FireBase] Balloon ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("balloon", newValue.ToString());			// 보유 재화(벌룬)

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- balloon : " + target);
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("balloon", (int)target);	// 벌룬
	}

	public void UserPropertyTrophy(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Trophy buckets are 100 apart up to 3000, 200 apart up to 5000 and 500 apart up to 7000;
		// 3450 becomes 3400 and 99 becomes 0.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 7000) { newValue = 7000; }
		else
		if (target >= 6500) { newValue = 6500; }
		else
		if (target >= 6000) { newValue = 6000; }
		else
		if (target >= 5500) { newValue = 5500; }
		else
		if (target >= 5000) { newValue = 5000; }
		else
		if (target >= 4800) { newValue = 4800; }
		else
		if (target >= 4600) { newValue = 4600; }
		else
		if (target >= 4400) { newValue = 4400; }
		else
		if (target >= 4200) { newValue = 4200; }
		else
		if (target >= 4000) { newValue = 4000; }
		else
		if (target >= 3800) { newValue = 3800; }
		else
		if (target >= 3600) { newValue = 3600; }
		else
		if (target >= 3400) { newValue = 3400; }
		else
		if (target >= 3200) { newValue = 3200; }
		else
		if (target >= 3000) { newValue = 3000; }
		else
		if (target >= 2900) { newValue = 2900; }
		else
		if (target >= 2800) { newValue = 2800; }
		else
		if (target >= 2700) { newValue = 2700; }
		else
		if (target >= 2600) { newValue = 2600; }
		else
		if (target >= 2500) { newValue = 2500; }
		else
		if (target >= 2400) { newValue = 2400; }
		else
		if (target >= 2300) { newValue = 2300; }
		else
		if (target >= 2200) { newValue = 2200; }
		else
		if (target >= 2100) { newValue = 2100; }
		else
		if (target >= 2000) { newValue = 2000; }
		else
		if (target >= 1900) { newValue = 1900; }
		else
		if (target >= 1800) { newValue = 1800; }
		else
		if (target >= 1700) { newValue = 1700; }
		else
		if (target >= 1600) { newValue = 1600; }
		else
		if (target >= 1500) { newValue = 1500; }
		else
		if (target >= 1400) { newValue = 1400; }
		else
		if (target >= 1300) { newValue = 1300; }
		else
		if (target >= 1200) { newValue = 1200; }
		else
		if (target >= 1100) { newValue = 1100; }
		else
		if (target >= 1000) { newValue = 1000; }
		else
		if (target >= 900) { newValue = 900; }
		else
		if (target >= 800) { newValue = 800; }
		else
		if (target >= 700) { newValue = 700; }
		else
		if (target >= 600) { newValue = 600; }
		else
		if (target >= 500) { newValue = 500; }
		else
		if (target >= 400) { newValue = 400; }
		else
		if (target >= 300) { newValue = 300; }
		else
		if (target >= 200) { newValue = 200; }
		else
		if (target >= 100) { newValue = 100; }

		DebugUtils.Log("[FireBase] Trophy ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("trophy", newValue.ToString());			// 보유 재화(트로피)

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- trophy : " + target);
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("trophy", (int)target);	// 현재 트로피수
	}
	public void UserPropertyGameFriends(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Buckets every 5 from 5 to 50, so 23 becomes 20 and 4 becomes 0. Only Firebase receives
		// this property.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 50) { newValue = 50; }
		else
		if (target >= 45) { newValue = 45; }
		else
		if (target >= 40) { newValue = 40; }
		else
		if (target >= 35) { newValue = 35; }
		else
		if (target >= 30) { newValue = 30; }
		else
		if (target >= 25) { newValue = 25; }
		else
		if (target >= 20) { newValue = 20; }
		else
		if (target >= 15) { newValue = 15; }
		else
		if (target >= 10) { newValue = 10; }
		else
		if (target >= 5) { newValue = 5; }

		DebugUtils.Log("[FireBase] Game Friends ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("game_friends", newValue.ToString());	// 게임내 친구수
	}
	public void UserPropertyFacebookFriends(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Same 5-step buckets as UserPropertyGameFriends, sent under facebook_friends;
		// IGAWorksManager is not updated.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 50) { newValue = 50; }
		else
		if (target >= 45) { newValue = 45; }
		else
		if (target >= 40) { newValue = 40; }
		else
		if (target >= 35) { newValue = 35; }
		else
		if (target >= 30) { newValue = 30; }
		else
		if (target >= 25) { newValue = 25; }
		else
		if (target >= 20) { newValue = 20; }
		else
		if (target >= 15) { newValue = 15; }
		else
		if (target >= 10) { newValue = 10; }
		else
		if (target >= 5) { newValue = 5; }

		DebugUtils.Log("[FireBase] Facebook Friends ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("facebook_friends", newValue.ToString());	// 페이스북 친구수
	}
	public void UserPropertyVersusTimes(long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// Buckets run 3, 5, 10, 20, 30, 50, 70, 100, 150, 200, 300, 500, 700, 1000, then 500 apart
		// to 4000, 1000 apart to 10000, then 15000 and 20000. 1200 becomes 1000 and 2 becomes 0.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 20000) { newValue = 20000; }
		else
		if (target >= 15000) { newValue = 15000; }
		else
		if (target >= 10000) { newValue = 10000; }
		else
		if (target >= 9000) { newValue = 9000; }
		else
		if (target >= 8000) { newValue = 8000; }
		else
		if (target >= 7000) { newValue = 7000; }
		else
		if (target >= 6000) { newValue = 6000; }
		else
		if (target >= 5000) { newValue = 5000; }
		else
		if (target >= 4000) { newValue = 4000; }
		else
		if (target >= 3500) { newValue = 3500; }
		else
		if (target >= 3000) { newValue = 3000; }
		else
		if (target >= 2500) { newValue = 2500; }
		else
		if (target >= 2000) { newValue = 2000; }
		else
		if (target >= 1500) { newValue = 1500; }
		else
		if (target >= 1000) { newValue = 1000; }
		else
		if (target >= 700) { newValue = 700; }
		else
		if (target >= 500) { newValue = 500; }
		else
		if (target >= 300) { newValue = 300; }
		else
		if (target >= 200) { newValue = 200; }
		else
		if (target >= 150) { newValue = 150; }
		else
		if (target >= 100) { newValue = 100; }
		else
		if (target >= 70) { newValue = 70; }
		else
		if (target >= 50) { newValue = 50; }
		else
		if (target >= 30) { newValue = 30; }
		else
		if (target >= 20) { newValue = 20; }
		else
		if (target >= 10) { newValue = 10; }
		else
		if (target >= 5) { newValue = 5; }
		else
		if (target >= 3) { newValue = 3; }

		// The raw count goes to two IGAWorksManager calls, ArenaPlayCount as a long and the match
		// targeting value as an int; only Firebase gets the bucketed value.
		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- arenaPlayCount : " + target);
		MonoSingleton<IGAWorksManager>.Instance.ArenaPlayCount(target);				// 결투 진행 횟수

		DebugUtils.Log("[IGAWorks] SetTargetingData ---------- match : " + target);
		MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("match", (int)target);					// 결투 진행 횟수

		DebugUtils.Log("[FireBase] VS track ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty("vs_times", newValue.ToString());			// 결투 진행 횟수
	}
	public void UserPropertyChallengeTimes(string challengeType, long target)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		// The challenge type picks both the Firebase property key and the IGAWorksManager
		// targeting key; CHALL_CHAR maps to challenge2 and CHALL_OOPARTS to challenge3. An unknown
		// type skips IGAWorksManager and leaves propertyKey empty when it reaches the Firebase
		// call below.
		string propertyKey = string.Empty;
		if (challengeType.Equals("CHALL_HERO") == true)
		{
			propertyKey = "chall_hero_times";

			DebugUtils.Log("[IGAWorks] SetTargetingData ---------- challenge1 : " + target);
			MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("challenge1", (int)target);
		}
		else
		if (challengeType.Equals("CHALL_OOPARTS") == true)
		{
			propertyKey = "chall_ooparts_times";

			DebugUtils.Log("[IGAWorks] SetTargetingData ---------- challenge3 : " + target);
			MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("challenge3", (int)target);
		}
		else
		if (challengeType.Equals("CHALL_CHAR") == true)
		{
			propertyKey = "chall_char_times";

			DebugUtils.Log("[IGAWorks] SetTargetingData ---------- challenge2 : " + target);
			MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("challenge2", (int)target);
		}
		else
		if (challengeType.Equals("CHALL_COLABO") == true)
		{
			propertyKey = "chall_collabo_times";

			DebugUtils.Log("[IGAWorks] SetTargetingData ---------- challenge4 : " + target);
			MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("challenge4", (int)target);
		}

		// Same bucket table as UserPropertyVersusTimes; IGAWorksManager above already received the
		// raw count.
		long newValue = 0;
		if (target >= 99999999) { newValue = 99999999; }
		else
		if (target >= 20000) { newValue = 20000; }
		else
		if (target >= 15000) { newValue = 15000; }
		else
		if (target >= 10000) { newValue = 10000; }
		else
		if (target >= 9000) { newValue = 9000; }
		else
		if (target >= 8000) { newValue = 8000; }
		else
		if (target >= 7000) { newValue = 7000; }
		else
		if (target >= 6000) { newValue = 6000; }
		else
		if (target >= 5000) { newValue = 5000; }
		else
		if (target >= 4000) { newValue = 4000; }
		else
		if (target >= 3500) { newValue = 3500; }
		else
		if (target >= 3000) { newValue = 3000; }
		else
		if (target >= 2500) { newValue = 2500; }
		else
		if (target >= 2000) { newValue = 2000; }
		else
		if (target >= 1500) { newValue = 1500; }
		else
		if (target >= 1000) { newValue = 1000; }
		else
		if (target >= 700) { newValue = 700; }
		else
		if (target >= 500) { newValue = 500; }
		else
		if (target >= 300) { newValue = 300; }
		else
		if (target >= 200) { newValue = 200; }
		else
		if (target >= 150) { newValue = 150; }
		else
		if (target >= 100) { newValue = 100; }
		else
		if (target >= 70) { newValue = 70; }
		else
		if (target >= 50) { newValue = 50; }
		else
		if (target >= 30) { newValue = 30; }
		else
		if (target >= 20) { newValue = 20; }
		else
		if (target >= 10) { newValue = 10; }
		else
		if (target >= 5) { newValue = 5; }
		else
		if (target >= 3) { newValue = 3; }

		DebugUtils.Log("[FireBase] Arena Play ---------- " + newValue);
		MonoSingleton<FirebaseManager>.Instance.SetUserProperty(propertyKey, newValue.ToString());			// 도전 진행 횟수
	}
	#endregion

	#region AccountEvent
	//
	// AccountEvent > 구글
	//
	public void GoogleLoginBegin()
	{
		// Account events from here to the end of the file report only to IGAWorksManager; neither
		// Firebase nor Unity Analytics receives them.
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GoogleLoginBegin");
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginBegin();
	}

	public void GoogleLoginComplete()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GoogleLoginComplete");
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginComplete();
	}

	/// <summary>
	/// GoogleLoginFail has three overloads, forwarding nothing, an int code or a market string to
	/// the matching IGAWorksManager overload.
	/// </summary>
	public void GoogleLoginFail()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GoogleLoginFail");
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginFail();
	}

	public void GoogleLoginFail(int code)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[IGAWorks] GoogleLoginFail --------code:" + code);
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginFail(code);
	}

	public void GoogleLoginFail(string market)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		DebugUtils.Log("[IGAWorks] GoogleLoginFail --------market:" + market);
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginFail(market);
	}

	public void GoogleLoginSuccess(string market)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}
			
		DebugUtils.Log("[IGAWorks] GoogleLoginSuccess --------market:" + market);
		// The market string is passed through unchanged.
		MonoSingleton<IGAWorksManager>.Instance.GoogleLoginSuccess(market);
	}
	#endregion

	#region FacebookEvent
	public void FacebookInitFailed()
	{
		if( this.EnableToAnalytics == false )
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] FacebookFailed");
		// Facebook initialization failure and the login steps below are each a single
		// IGAWorksManager call behind the gate.
		MonoSingleton<IGAWorksManager>.Instance.FacebookInitFailed();
	}

	public void FacebookLoginBegin()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] FacebookLoginBegin");
		MonoSingleton<IGAWorksManager>.Instance.FacebookLoginBegin();
	}

	public void FacebookLoginComplete()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] FacebookLoginComplete");
		MonoSingleton<IGAWorksManager>.Instance.FacebookLoginComplete();
	}

	public void FacebookLoginFail()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] FacebookLoginFail");
		MonoSingleton<IGAWorksManager>.Instance.FacebookLoginFail();
	}

	public void FacebookLoginCancel()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] FacebookLoginCancel");
		MonoSingleton<IGAWorksManager>.Instance.FacebookLoginCancel();
	}
	#endregion

	#region DownloadEvent
	/// <summary>
	/// Patch download start and complete are separate calls; IGAWorksManager receives only these
	/// two moments, with no size or duration.
	/// </summary>
	public void PatchDownloadStart()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] PatchDownloadStart");
		MonoSingleton<IGAWorksManager>.Instance.PatchDownloadStart();
	}

	public void PatchDownloadComplete()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] PatchDownloadComplete");
		MonoSingleton<IGAWorksManager>.Instance.PatchDownloadComplete();
	}
	#endregion

	#region CharacterChoiceBegin
	public void CharacterChoiceBegin()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] CharacterChoiceBegin");
		// Character choice start is reported to IGAWorksManager alone, with no parameters.
		MonoSingleton<IGAWorksManager>.Instance.CharacterChoiceBegin();
	}
	#endregion

	#region GodLikeEvent
	public void GodLikeLoginBegin()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GodLikeLoginBegin");
		// Login steps for this account type follow the same single-call pattern as the Google and
		// Facebook groups.
		MonoSingleton<IGAWorksManager>.Instance.GodLikeLoginBegin();
	}

	public void GodLikeLoginComplete()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GodLikeLoginComplete");
		MonoSingleton<IGAWorksManager>.Instance.GodLikeLoginComplete();
	}

	public void GodLikeLoginFail()
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GodLikeLoginFail");
		MonoSingleton<IGAWorksManager>.Instance.GodLikeLoginFail();
	}

	public void GodLikeLoginFail(string market)
	{
		if (this.EnableToAnalytics == false)
		{
			return;
		}

		//
		// IGAWorks
		//
		DebugUtils.Log("[IGAWorks] GodLikeLoginFail");
		MonoSingleton<IGAWorksManager>.Instance.GodLikeLoginFail();
	}
	#endregion
}
