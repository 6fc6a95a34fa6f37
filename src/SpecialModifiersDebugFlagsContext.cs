/*
 * Declares a serializable set of debug and test switches, grouped under Inspector headers.
 * SpecialModifiersDebugFlagsHolder keeps instances of it, and SpecialModifiersDebugFlags ties that
 * holder to a database path ending in DONT_COMMIT. Flags without initializers start false, and the
 * strings start as given.
 */
using System;
using UnityEngine;
using Zallelia.Common.Diagnostics.Storage;
/// <summary>
/// Класс, хранящий в себе определённый набор контекста.
/// </summary>
[Serializable]
public class SpecialModifiersDebugFlagsContext : BaseSpecialModifiersContext {
	/////////////////
	/// 1. Common
	/// 
	[Header("Common")]
	public bool useUnityRndInWorldObjects;
	/// <summary>
	/// Whether exceptions should be handled by the game itself.
	/// </summary>
	public bool handleCrashes = true;

	/////////////////
	/// 2. WorldMap
	/// 
	[Header("WorldMap")]
	public bool DisableStopInNpcNode;
	/// <summary>
	/// Set to false explicitly, which matches the bool default, so it starts off like the flags
	/// without initializers.
	/// </summary>
	public bool ShowWorldMapDebugInfo = false;
	/// <summary>
	/// Enable debug info produced by the preloader.
	/// </summary>
	[Header("Debug Flags")]
	public bool showPreloaderDebugMessage;
	/// <summary>
	/// This field and the ones after it, up to the next header, are shown beneath the Debug Flags
	/// heading in the Inspector.
	/// </summary>
	public bool ShowDebugInfoRndGoodsPermutation;
	public bool ShowMessageCopyToClipboard;
	public bool showAuctionMembersMoney;
	public bool CopyPathSaveFileToClipboard;
	public bool personPoolConsoleMessages;
	public bool questManagerConsoleMessages;
	public bool economyGoodsWorth;
	public bool stationCompanyInfluence;
	public bool newGameStatisticDebugInfo;
	public bool showSaveTime;

	/////////////////
	/// 3. Economy
	/// 

	[Header("New Features")]
	public bool onlyMeleeInCarriage;
	public bool characterWalkOnStation;
	public bool EnableRndTraderInNpcCamp;

	[Header("Economy")]
	public bool AddAllProductCompanyInTown;
	public bool AddAllServiceCompanyInTown;

	/////////////////
	/// 4. UI
	/// 
	public bool visibleGameSessions;
	/// <summary>
	/// Like visibleGameSessions above, these have no Header of their own, so the Inspector lists
	/// them under the Economy heading.
	/// </summary>
	public bool enableEconomyInfoSubscription;
	public bool showEmptyLinesInStatistic;
	public bool enableLevelByScore;
    public bool worldMapTest;
    public bool enableBanners;
    public bool testUISounds;
    public bool testMoneyFormat;
    
	[Header("Tutorial")]
	public bool drawTutorialDebug;


	/////////////////
	/// 5. Localization
	/// 
	
	[Header("Localization")]
	public bool EnableLocalizationLog;
	public string localizationLogFolder = string.Empty;

	public string exceptionFileName = "exceptins.txt";
	public string outputFileName = "result.txt";


	/////////////////
	/// 7. NPC
	/// 
	[Header("Characters")]
	public bool drawRiderDebugInfo;
}
