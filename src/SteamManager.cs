using System;
using System.Text;
using System.Threading;
using I2.Loc;
using JetBrains.Annotations;
using Steamworks;
using UnityEngine;
using UnityEngine.CrashLog;
using UnityEngine.SceneManagement;

//
// The SteamManager provides a base implementation of Steamworks.NET on which you can build upon.
// It handles the basics of starting up and shutting down the SteamAPI for use.
//

[UsedImplicitly]
[DisallowMultipleComponent]
internal class SteamManager : MonoBehaviour
{
    #region Constants
    /// <summary>
    /// App ID passed to RestartAppIfNecessary. If Steam relaunches the game through its client,
    /// this process quits.
    /// </summary>
    private const int AppId = 371520;
    /// <summary>
    /// The bonus edition uses two IDs. Having either one installed turns it on.
    /// </summary>
    private const uint TrainiumEditionAppId = 394090;
    private const uint TrainiumEditionAppId02 = 429960;
    private const uint DLC1AppId = 0;
    #endregion

    #region Private variables & properties
    /// <summary>
    /// The one live instance. Awake or OnEnable sets it, and only the instance that holds it clears
    /// it in OnDestroy.
    /// </summary>
    private static SteamManager _instance;

    private bool _initialized;

    private SteamAPIWarningMessageHook_t _steamApiWarningMessageHook;

    public static ulong UserID { get; private set; }
    public static string UserName { get; private set; }

    public bool IsInitialized
    {
        get { return _initialized; }
    }

    public static SteamManager Instance
    {
        // Reading Instance when none exists creates a new GameObject. AddComponent runs Awake on
        // it at once, so the whole startup runs from this call.
        get { return _instance ?? (new GameObject("SteamManager")).AddComponent<SteamManager>(); }
    }
    #endregion

    #region Steam callbacks

    /// <summary>
    /// Receives warning text from Steam. The delegate stays in a field so it is not collected while
    /// native code holds it.
    /// </summary>
    private static void SteamApiDebugTextHook(int nSeverity, StringBuilder pchDebugText)
    {
        Debug.LogWarning(pchDebugText);
    }
    #endregion

    #region Control methods
    [UsedImplicitlyAttribute]
    private void Awake()
    {
        // Only one instance of SteamManager at a time!
        LocalizationManager.CurrentLanguage = "English";

        // This runs before the duplicate check, so every copy does it, including copies about to
        // be destroyed.
        Debug.Init(true);

        // A second copy destroys itself before touching Steam, so the API is set up only once.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;

        // Kept across scenes, because Awake loads the next scene and Update keeps pumping Steam
        // callbacks there.
        DontDestroyOnLoad(gameObject);

        if (!Packsize.Test())
        {
            Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.");
        }

        if (!DllCheck.Test())
        {
            Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.");
        }

        try
        {
            if (SteamAPI.RestartAppIfNecessary((AppId_t)AppId))
            {
                Application.Quit();
                return;
            }
        }
        catch (DllNotFoundException e)
        { // We catch this exception here, as it will be the first occurence of it.
            Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e);

            Application.Quit();
            return;
        }

        // Initializes the Steamworks API.
        // If this returns false then this indicates one of the following conditions:
        // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
        // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else.
        // Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline]steam_appid.txt[/code-inline] file.
        // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
        // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
        // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
        // Valve's documentation for this is located here:
        // https://partner.steamgames.com/documentation/bootstrap_error
        _initialized = SteamAPI.Init();
        if (!_initialized)
        {
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.");

            Application.Quit();
            return;
        }

        Debug.Log("Get Authentication Ticket");
        // A 1024-byte buffer. tikLen gets the real ticket length, and only that many bytes are
        // passed to BeginAuthSession.
        byte[] ticket = new byte[1024];
        uint tikLen;
        HAuthTicket hTick = SteamUser.GetAuthSessionTicket(ticket, ticket.Length, out tikLen);
        if (hTick == HAuthTicket.Invalid || tikLen == 0)
        {
            Debug.LogError("Authentication Session Ticket is Invalid");
            Application.Quit();
            return;
        }
        EBeginAuthSessionResult urt = SteamUser.BeginAuthSession(ticket, (int)tikLen, SteamUser.GetSteamID());
        // Retries only on DuplicateRequest, at most three times, one second apart. Thread.Sleep
        // blocks the main thread, so this can freeze start-up for about 3 s. Any other non-OK
        // result quits with no log.
        int retryCount = 3;
        while (urt == EBeginAuthSessionResult.k_EBeginAuthSessionResultDuplicateRequest && retryCount-- > 0)
        {
            Debug.LogWarning("Can't Begin Authentication Session - " + urt + ", retrying..");
            Thread.Sleep(1000);
            urt = SteamUser.BeginAuthSession(ticket, (int)tikLen, SteamUser.GetSteamID());
        }
        if (urt != EBeginAuthSessionResult.k_EBeginAuthSessionResultOK)
        {
            Application.Quit();
            return;
        }

        // The licence is checked for the app ID Steam reports as running, not for the AppId
        // constant.
        EUserHasLicenseForAppResult hasLicense = SteamUser.UserHasLicenseForApp(SteamUser.GetSteamID(), SteamUtils.GetAppID());
        if (hasLicense != EUserHasLicenseForAppResult.k_EUserHasLicenseResultHasLicense)
        {
            Debug.LogError("User don't have license - " + hasLicense);
            Application.Quit();
            return;
        }
        Debug.Log("License is Ok");
        UserID = SteamUser.GetSteamID().m_SteamID;
        UserName = SteamFriends.GetPersonaName();
        Debug.Log(UserID + " " + UserName + " " + SteamUtils.GetAppID().m_AppId);

        // These flags are set before SALManager starts and the next scene loads, so both see the
        // final values.
        SpecialModifiers.Context.enableTE = CheckDLC((AppId_t)TrainiumEditionAppId) || CheckDLC((AppId_t)TrainiumEditionAppId02);
        // DLC1 is always off.
        SpecialModifiers.Context.enableDLC1 = false;
        CrashReporting.Init("YOUR_CRASH_REPORTING_PROJECT_ID", Svn.Revision, UserID.ToString());

        Singleton<SALManager>.Init();

        // The next scene in build order is loaded. This scene must not be the last in the build
        // list, or the load fails.
        var currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene(currentSceneIndex + 1);
    }

    [UsedImplicitlyAttribute]
    private void OnEnable()
    {
        // Takes ownership only when no instance is set. A duplicate was already destroyed in
        // Awake.
        if (_instance == null)
        {
            _instance = this;
        }

        // The hook is registered only after Steam starts. The null check stops a second
        // registration when the component is re-enabled.
        if (!_initialized)
        {
            return;
        }

        if (_steamApiWarningMessageHook == null)
        {
            // Set up our callback to recieve warning messages from Steam.
            // You must launch with "-debug_steamapi" in the launch args to recieve warnings.
            _steamApiWarningMessageHook = SteamApiDebugTextHook;
            SteamClient.SetWarningMessageHook(_steamApiWarningMessageHook);
        }
    }

    private bool CheckDLC(AppId_t dlcId)
    {
        return SteamApps.BIsDlcInstalled(dlcId);
    }

    [UsedImplicitlyAttribute]
    private void OnDestroy()
    {
        // Destroyed duplicates return here, so they never shut down Steam or SALManager.
        if (_instance != this)
        {
            return;
        }

        _instance = null;

        if (!_initialized)
        {
            return;
        }

        // SALManager is finished before SteamAPI.Shutdown, the reverse of start-up order.
        Singleton<SALManager>.Fini();

        // Shuts down the Steamworks API, should be called on application exit or when Steam wont be used anymore.
        SteamAPI.Shutdown();
    }

    [UsedImplicitlyAttribute]
    private void Update()
    {
        // Nothing runs until Steam is up. Callbacks and SALManager updates both need it.
        if (!_initialized)
        {
            return;
        }

        // Run Steam client callbacks
        SteamAPI.RunCallbacks();

        Singleton<SALManager>.instance.Update(GameTime.time.DeltaTime);

    }

    #endregion
}
