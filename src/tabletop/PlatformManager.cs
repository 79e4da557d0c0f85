/*
 * Runs a single persistent MonoBehaviour that picks a platform target in Awake, from the inspector
 * value or overridden by a -discord or -steam launch argument, and then sets up either the Discord
 * SDK managers or the Steam stat callbacks. Public methods for presence, achievements, stats,
 * screenshots and test helpers switch on buildTarget and forward to that platform's SDK. Update
 * pumps Discord callbacks every frame and toggles a debug canvas. Steam callbacks check the app id
 * before copying server values into the stats array. Awake has to run first, because the Discord
 * managers and steamAppID are only set there.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

namespace tabletop
{
    public class PlatformManager : MonoBehaviour
    {
        /// <summary>
        /// Decides which SDK Awake sets up and which branch each public method takes; Itch and Xbox
        /// get no SDK setup in Awake.
        /// </summary>
        public enum RHBuildTarget
        {
            Steam,
            Itch,
            Discord,
            Xbox
        }

        /// <summary>
        /// Set by the first Awake to run; any later copy destroys its own GameObject.
        /// </summary>
        public static PlatformManager instance;

        //Discord application id (placeholder)
        private const long DiscordClientId = 0;

        //Platform stuff, handles overall target and platform-specific calls
        [Header("Build Target")]
        public RHBuildTarget buildTarget;               //Set this to your desired target platform
        /// <summary>
        /// When false, turns on debug logs, the green title colors and the debug-canvas hotkey in
        /// Update.
        /// </summary>
        public bool releaseBuild;                       //Change depending on if we are testing builds or release (disables certain debug stuff as well)
        
        //Discord Manager objects and initialization calls
        private Discord.Discord discord;
        /// <summary>
        /// Fetched from discord in Awake only for the Discord target, so they stay null otherwise;
        /// the Discord-specific methods below use them without null checks and expect that target.
        /// </summary>
        private Discord.ActivityManager discordActivityManager;
        private Discord.OverlayManager discordOverlayManager;
        private Discord.UserManager discordUserManager;
        private Discord.StorageManager discordStorageManager;
        /// <summary>
        /// Kept so DiscordTestGetUserInfo can unsubscribe the previous handler before it adds a new
        /// one.
        /// </summary>
        private Discord.UserManager.CurrentUserUpdateHandler discordUserInfoHandler;

        //Steam Manager object and initialization calls
        [Header("Additional")]
        public GameObject steamManagerGO;               //Used to instance the steam manager object if we don't have one in the scene, load-Time instance its handled through unity engine
        /// <summary>
        /// Compared with m_nGameID in each Steam callback, so results for any other app id are
        /// ignored.
        /// </summary>
        private CGameID steamAppID;                     //We use steam app id for some simple checks to ensure valid callback dispatch
        /// <summary>
        /// Created in Awake for the Steam target and held in fields so the registrations stay
        /// referenced for the object's lifetime.
        /// </summary>
        protected Callback<UserStatsReceived_t> m_UserStatsReceived;
        protected Callback<UserStatsStored_t> m_UserStatsStored;
        protected Callback<UserAchievementStored_t> m_UserAchievementStored;

        //Achievements & Stats
        [Header("Achievements & Stats")]
        public AchievmentInfo[] achievements;
        /// <summary>
        /// Addressed by index in IncrementStat and TestStat (TestStat uses entry 0), and each value
        /// is overwritten from Steam in OnUserStatsReceived.
        /// </summary>
        public StatInfo[] stats;
        
        //Debugs and Tester vars
        [Header("Debug")]
        public DebugInfo debugData;

        //-----------------------------------------

        void Awake()
        {
            // The first instance becomes the singleton, and a second one destroys its own
            // GameObject.
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(this.gameObject);
            }

            // Keeps this object alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
            
            // Check for platform options as a launc arg
            if (GetLaunchArg("-discord"))
            {
                // Launch arguments override the inspector value; -discord is checked first, so it
                // wins when both are given.
                buildTarget = RHBuildTarget.Discord;
                Debug.Log("PLATFORM_MAN: Got launch option: Discord");
            }
            else if (GetLaunchArg("-steam"))
            {
                buildTarget = RHBuildTarget.Steam;
                Debug.Log("PLATFORM_MAN: Got launch option: Steam");
            }
            
            //Run-time instantiations
            if (buildTarget == RHBuildTarget.Discord)
            {
                // Creates the Discord SDK core with default flags, and every Discord manager used
                // below comes from this object.
                discord = new Discord.Discord(DiscordClientId, (System.UInt64)Discord.CreateFlags.Default);

                // In non-release builds the title text turns green to show that the core was
                // created.
                if ((discord != null) && !releaseBuild)
                    debugData.discordTitleText.color = Color.green;

                // Sends SDK log messages, filtered at the Debug level, to the Unity console and
                // also to the debug results text.
                discord.SetLogHook(Discord.LogLevel.Debug, (level, message) =>
                {
                    Debug.Log(string.Format("Log[{0}] {1}", level, message));
                    debugData.resultsText.text = String.Format("Log[{0}] {1}", level, message);
                });

                var applicationManager = discord.GetApplicationManager();
                // Locale and branch are only logged here.
                if (!releaseBuild) Debug.Log(String.Format("Current Locale: {0}", applicationManager.GetCurrentLocale()));
                if (!releaseBuild) Debug.Log(String.Format("Current Branch: {0}", applicationManager.GetCurrentBranch()));


                if (discord != null)
                {
                    discordActivityManager = discord.GetActivityManager();
                    discordOverlayManager = discord.GetOverlayManager();
                    discordUserManager = discord.GetUserManager();
                    discordStorageManager = discord.GetStorageManager();

                    // Points Fungus save files into Discord's storage directory, with a trailing
                    // slash added to the path.
                    Fungus.SaveManager.CUSTOM_STORAGE_DIR = discordStorageManager.GetPath() + @"/";
                }
            }
            else if (buildTarget == RHBuildTarget.Steam)
            {
                if (steamManagerGO != null)
                {
                    // Spawns the assigned Steam manager prefab, which the callback comment below
                    // depends on for dispatch.
                    Instantiate(steamManagerGO);
                }

                // Stores the running app id for the game-id checks in the callbacks.
                steamAppID = new CGameID(SteamUtils.GetAppID());

                // Callbacks dispatch only runs if steam manager gameobject has been instantiated to update callbacks on, but we should be good running all of this here in platform manager
                m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
                // Stored stats go to OnUserStatsStored and stored achievements to
                // OnAchievementStored.
                m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
                m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

                if (!releaseBuild) debugData.steamTitleText.color = Color.green;
            }
        }
        
        // -----------------------------------
        // Update Methods
        // -----------------------------------

        void Update()
        {
            // RunCallbacks each frame delivers Discord events and UpdateActivity results, so
            // handlers such as the one from DiscordTestGetUserInfo only fire from here.
            if ((discord != null) && (buildTarget == RHBuildTarget.Discord))
            {
                discord.RunCallbacks();
            }
            
            // The key comes from debugData; the toggle only works in non-release builds.
            if (Input.GetKeyDown(debugData.showDebugsKey) && !releaseBuild)
            {
                if (debugData.canvas.gameObject.activeInHierarchy)
                {
                    debugData.canvas.gameObject.SetActive(false);
                }
                else
                {
                    debugData.canvas.gameObject.SetActive(true);
                }
            }
            
        }

        void OnEnable()
        {
            // The debug canvas is hidden whenever the component is enabled, so it needs the hotkey
            // to reappear.
            debugData.canvas.gameObject.SetActive(false);
        }

        void OnDisable()
        {
            if (discord != null)
            {
                // Releases the Discord core when the component is disabled.
                discord.Dispose();
            }
        }
        
        // -----------------------------------
        // Platform Methods
        // -----------------------------------

        bool GetLaunchArg(string name)
        {
            // Does an exact, case-sensitive match against every argument, including index 0; for
            // example "-Discord" does not match "-discord".
            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 0) {
                for (int i = 0; i < args.Length; i++) {

                    if (args[i] == name) {

                        return true;

                    }

                }
            }

            return false;
        }

        //All platforms that using something like an SDK may need to expose their API this way
        public void TestGetUserInfo()
        {
            // Itch and Xbox have no case, so nothing happens for them.
            switch (buildTarget)
            {
                case RHBuildTarget.Discord:
                    DiscordTestGetUserInfo();
                    break;
                //Expose SDK Calls as needed
                case RHBuildTarget.Steam:
                    SteamTestGetUserInfo();
                    break;
            }
        }

        // Steam holds onto the screenshot on their servers
        public void TestScreenShot()
        {
            // Goes through SaveScreenshot, so the platform rules there apply.
            SaveScreenshot();
        }

        public void TestStat()
        {
            // Increments stat 0 by 1 on any target, though IncrementStat only acts on Steam, and
            // then reads the value back from Steam for display.
            IncrementStat(0, 1);
            switch (buildTarget)
            {
                case RHBuildTarget.Steam:
                    int stat_value = 0;
                    // The text is only updated when GetStat succeeds, and stats must have at least
                    // one entry.
                    if (SteamUserStats.GetStat(stats[0].name, out stat_value))
                        debugData.resultsText.text = String.Format("STEAM TEST STAT: {0}: {1}", stats[0].name, stat_value);
                    break;
                //Expose SDK Calls as needed
            }
        }
        
        public void UnlockAchievement(int _achievID)
        {
            switch (buildTarget)
            {
                case RHBuildTarget.Steam:
                    // Ids outside the array are ignored. StoreStats sends the unlock, and its
                    // result arrives later in OnAchievementStored.
                    if (_achievID < achievements.Length && _achievID >= 0)
                    {
                        SteamUserStats.SetAchievement(achievements[_achievID].name);
                        SteamUserStats.StoreStats();
                    }
                    break;
                //Expose SDK Calls as needed
            }
        }
        
        public void IncrementStat(int _statIndex, int _incrementValue)
        {
            switch (buildTarget)
            {
                case RHBuildTarget.Steam:
                    if (_statIndex < stats.Length && _statIndex >= 0)
                    {
                        // Adds to the local value first and then sends the total, so the local
                        // value must match Steam's, which OnUserStatsReceived keeps in step; for
                        // example value 4 with increment 1 calls SetStat(name, 5).
                        stats[_statIndex].value = stats[_statIndex].value + _incrementValue;
                        SteamUserStats.SetStat(stats[_statIndex].name, stats[_statIndex].value);
                        SteamUserStats.StoreStats();
                    }
                    break;
            }
            
        }

        public void SetActivity(string _mainActivity, string _details, string _largeImageKey, string _smallImageKey,
            string _largeText, string _smallText, bool _resetTime = false)
        {
            // With a GameManager_Script instance, the small image comes from the class index in
            // PersistDataStore and the small text from the flowchart's "ClassLevel" variable.
            // Without one, the logo is used and the caller's small text is kept. The caller's
            // small image key is replaced on both paths.
            if (GameManager_Script.instance != null)
            {
                int desiredClass = PersistDataStore.instance.tabletopClass;
                
                // For example class 1 gives "rp_class_fighter", and any value other than 0, 1 or 2
                // falls back to the logo key.
                switch (desiredClass)
                {
                    case 0:
                        _smallImageKey = "rp_class_druid";
                        break;
                    case 1:
                        _smallImageKey = "rp_class_fighter";
                        break;
                    case 2:
                        _smallImageKey = "rp_class_ranger";
                        break;
                    default:
                        _smallImageKey = "rp_class_logo";
                        break;
                }
                
                _smallText = GameManager_Script.instance.narrativeFlowchart.GetStringVariable("ClassLevel");
            }
            else
            {
                _smallImageKey = "rp_class_logo";
            }
            
            // Discord receives every field. Steam only gets _mainActivity as the value under the
            // "#Status_AtMainMenu" key. Other targets do nothing.
            switch (buildTarget)
            {
                case RHBuildTarget.Discord:
                    DiscordSetActivity(_mainActivity, _details, _largeImageKey, _smallImageKey, _largeText, _smallText, _resetTime);
                    break;
                //Expose SDK Calls as needed
                case RHBuildTarget.Steam:
                    SteamFriends.SetRichPresence("#Status_AtMainMenu", _mainActivity);
                    break;
            }

        }
        // On Steam screenshots are captured to the "default" steam save dir on user's machine
        public void SaveScreenshot()
        {
            // Steam takes the screenshot through its client. Itch and Discord write a PNG to
            // persistentDataPath, scaled by debugData.screenshotSuperSample. Xbox does nothing.
            switch (buildTarget)
            {
                case RHBuildTarget.Steam:
                    SteamScreenshots.TriggerScreenshot();
                    break;
                //Expose SDK Calls as needed
                case RHBuildTarget.Itch:
                case RHBuildTarget.Discord:
                    ScreenCapture.CaptureScreenshot(ScreenShotName(), debugData.screenshotSuperSample);
                    break;
            }

        }

        public static string ScreenShotName()
        {
            
                
            // The name uses local time to the second, so two captures within the same second get
            // the same path.
            return string.Format("{0}/p_{1}.png", 
                Application.persistentDataPath, 
                System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        }
        
        // -----------------------------------
        // Platform Specific Methods
        // -----------------------------------
        
        // -----------------------------------
        // Discord SDK

        void DiscordTestGetUserInfo()
        {
            // Each call replaces the previous call's handler. The results text only changes once
            // Discord raises OnCurrentUserUpdate.
            discordUserManager.OnCurrentUserUpdate -= discordUserInfoHandler;
            // The handler reads the current user only when Discord raises the event, then writes
            // the username and id to the results text.
            discordUserInfoHandler = () =>
            {
                var currentUser = discordUserManager.GetCurrentUser();
                debugData.resultsText.text = String.Format("DISCORD TEST: UN: {0} ID: {1}", currentUser.Username , currentUser.Id);
            };
            discordUserManager.OnCurrentUserUpdate += discordUserInfoHandler;
            
        }
        
        public void DiscordTestOverlay()
        {
            // Only reports the overlay state in the results text and changes nothing.
            if (discordOverlayManager.IsEnabled())
            {
                debugData.resultsText.text = String.Format("DISCORD TEST: Overlay is enabled");
            }
            else
            {
                debugData.resultsText.text = String.Format("DISCORD TEST: Overlay is disabled");
            }
        }
        
        public void DiscordTestActivity()
        {
            // Builds a fixed test activity whose start timestamp is the current UTC time in Unix
            // seconds.
            var activity = new Discord.Activity
            {
                Details = "In Menus",
                State = "Testing Activity display",
                Timestamps = { Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
                Assets =
                {
                    LargeImage = "roll_heart_1k_logo",
                    SmallImage = "roll_heart_1k_logo",
                    SmallText = "Druid Lvl 1",
                    LargeText = "Slay Monsters and Conquer Romance in Roll+Heart from Brightfield Games",
                }
            };
            // The result arrives through the callback during RunCallbacks in Update, not right
            // after this call.
            discordActivityManager.UpdateActivity(activity, result => {
                // Expecting result 0 - Success
                if (result == Discord.Result.Ok)
                {
                    debugData.resultsText.text = String.Format("DISCORD TEST: Activity Display Successful");
                }
                else
                {
                    debugData.resultsText.text = String.Format("DISCORD TEST: Activity Display failed");
                }
            });

        }

        public void DiscordTestGetSavePath()
        {
            var path = discordStorageManager.GetPath();
            debugData.resultsText.text = String.Format("DISCORD TEST: SavePath: {0}", path);
            Debug.Log(String.Format("DISCORD TEST: SavePath: {0}", path));
        }

        public void DiscordTestCheckSaveFiles()
        {
            // Each file overwrites the results text, so only the last one stays visible there,
            // while every file is logged to the console.
            if (discordStorageManager.Count() > 0)
            {
                for (var i = 0; i < discordStorageManager.Count(); i++)
                {
                    var file = discordStorageManager.StatAt(i);
                    debugData.resultsText.text = String.Format("DISCORD TEST: File: {0} size: {1} last_modified: {2}", file.Filename, file.Size, file.LastModified);
                    Debug.Log(String.Format("DISCORD TEST: File: {0} size: {1} last_modified: {2}", file.Filename, file.Size, file.LastModified));
                }
            }
            else
            {
                debugData.resultsText.text = String.Format("DISCORD TEST: No Save files found");
            }
        }

        void DiscordSetActivity(string _mainActivity, string _details, string _largeImageKey, string _smallImageKey, string _largeText, string _smallText, bool _resetTime = false)
        {
            // Fetches the activity manager if Awake did not set it; discord itself must already
            // exist.
            if (discordActivityManager == null)
            {
                discordActivityManager = discord.GetActivityManager();
            }

            var activity = new Discord.Activity();
            // Null or empty strings leave the matching activity field unset instead of assigning
            // an empty value.
            if (!String.IsNullOrEmpty(_mainActivity))
            {
                activity.Details = _mainActivity;    //Activity title, always displayed
            }
            if (!String.IsNullOrEmpty(_details))
            {
                activity.State = _details;   //Activity desc, usually same as main unless we can populate it with scene data or additional custom activity
            }
            // LargeImage and LargeText are always assigned, even when the caller passes null or
            // empty.
            activity.Assets.LargeImage = _largeImageKey;    //default large for logo
            if (!String.IsNullOrEmpty(_smallImageKey))
            {
                activity.Assets.SmallImage = _smallImageKey;   //default small for level etc popup image
            }
            activity.Assets.LargeText = _largeText; //Tooltip for logo
            if (!String.IsNullOrEmpty(_smallText))
            {
                activity.Assets.SmallText = _smallText; //Tooltip for Small
            }
            if (_resetTime)
            {
                // The timer restarts only when _resetTime is true; otherwise Start is not set on
                // this new activity.
                activity.Timestamps.Start =
                    DateTimeOffset.UtcNow.ToUnixTimeSeconds(); //Timer showing how long user has been in state of Activity Title
            }

            // The result comes back through the callback during RunCallbacks, and it only updates
            // the results text.
            discordActivityManager.UpdateActivity(activity, result => {
                if (result == Discord.Result.Ok)
                {
                    debugData.resultsText.text = String.Format("DISCORD: Activity Update Successful");
                }
                else
                {
                    debugData.resultsText.text = String.Format("DISCORD: Activity Update failed");
                }
            });

        }
        
        // -----------------------------------
        // Steam Manager.cs manages callbacks automatically at run-time
        
        void SteamTestGetUserInfo()
        {
            // Reads the persona name only after SteamManager reports that it is initialized;
            // otherwise the results text stays unchanged.
            if (SteamManager.Initialized)
            {
                string userName = Steamworks.SteamFriends.GetPersonaName();
                
                debugData.resultsText.text = String.Format("STEAM TEST: UN: {0}", userName);
            }
        }

        void SteamSetRichPresence()
        {
        }
        
        // -----------------------------------
        // Callbacks
        // -----------------------------------
        void OnAchievementStored(UserAchievementStored_t pCallback)
        {
            // if CGameID contains an AppId, make sure it is the current game
            
            if ((System.UInt64) steamAppID == pCallback.m_nGameID)
            {
                // A max progress of 0 is treated as a full unlock, and anything else as a progress
                // report with current and max values.
                if (pCallback.m_nMaxProgress == 0)
                {
                    if (!releaseBuild) Debug.Log("STEAM: Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
                }
                else
                {
                    if (!releaseBuild) Debug.Log("STEAM: Achievement '" + pCallback.m_rgchAchievementName +
                                                     "' progress callback, (" + pCallback.m_nCurProgress + "," +
                                                     pCallback.m_nMaxProgress + ")");
                }
            }
        }
        
        private void OnUserStatsStored(UserStatsStored_t pCallback)
        {
            // if CGameID contains an AppId, make sure it is the current game
            
            if ((System.UInt64) steamAppID == pCallback.m_nGameID)
            {
                // There are three outcomes: OK is logged in debug builds, InvalidParam triggers a
                // resync, and any other result is logged with its code.
                if (EResult.k_EResultOK == pCallback.m_eResult)
                {
                    if(!releaseBuild) Debug.Log("STEAM: StoreStats - success");
                }
                else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
                {
                    // One or more stats we set changed
                    Debug.Log("STEAM: StoreStats - some failed to validate");

                    // Force sync from the server to fix the stats data, this will call OnUserStatsReceived again
                    var cb = new UserStatsReceived_t
                    {
                        m_eResult = EResult.k_EResultOK,
                        m_nGameID = (System.UInt64) steamAppID
                    };
                    // Builds an OK result for this app id and calls OnUserStatsReceived directly,
                    // which re-reads each stat through GetStat into the stats array.
                    OnUserStatsReceived(cb);
                }
                else
                {
                    Debug.Log("STEAM: StoreStats - failed, " + pCallback.m_eResult);
                }
            }
        }
        
        private void OnUserStatsReceived(UserStatsReceived_t pCallback)
        {
            // If we dont have our steam manager client initialized as valid, we will abort
            if (!SteamManager.Initialized)
                return;
            
            // if CGameID contains an AppId, make sure it is the current game
            if ((System.UInt64) steamAppID == pCallback.m_nGameID)
            {
                // Only an OK result copies values; any failure is just logged.
                if (EResult.k_EResultOK == pCallback.m_eResult)
                {
                    if (!releaseBuild) Debug.Log("STEAM: Received stats and achievements from Steam");
                    if (stats.Length > 0)
                    {
                        int stat_value = 0;
                        //Get the stats now
                        for (var i = 0; i < stats.Length; i++)
                        {
                            // Each stat that is read overwrites its local value, so later
                            // IncrementStat calls build on Steam's number. Stats that can't be
                            // read keep their old local value. The results text ends up showing
                            // the last stat processed.
                            if (SteamUserStats.GetStat(stats[i].name, out stat_value))
                            {
                                stats[i].value = stat_value;
                                if (!releaseBuild) debugData.resultsText.text = String.Format("STEAM TEST STAT: {0}: {1}", stats[i].name, stats[i].value);
                            }
                            else 
                                if (!releaseBuild)debugData.resultsText.text = String.Format("STEAM TEST STAT: Couldn't get stat {0}", stats[i].name, stats[i].value);
                        }
                    }
                }
                else
                {
                    // This is logged in every build, release included.
                    Debug.Log("STEAM: RequestStats - failed, " + pCallback.m_eResult);
                }
            }
        }
    }
}
