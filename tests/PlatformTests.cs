using System;
using System.IO;
using Fungus;
using Steamworks;
using tabletop;
using TMPro;
using UnityEngine;
using Xunit;
using Target = tabletop.PlatformManager.RHBuildTarget;

namespace Tests
{
    public class PlatformTests : SceneTest, IDisposable
    {
        readonly string storage = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));

        public PlatformTests()
        {
            Directory.CreateDirectory(storage);
            Discord.StorageManager.hostPath = storage;
            Application.dataPath = storage;
            Application.persistentDataPath = storage;
        }

        public void Dispose() { Directory.Delete(storage, true); }

        static PlatformManager MakePlatform(Target _target, bool _releaseBuild = false)
        {
            var gameObject = Inactive("Platform");
            var platform = gameObject.AddComponent<PlatformManager>();
            platform.buildTarget = _target;
            platform.releaseBuild = _releaseBuild;
            platform.debugData.canvas = Make<Canvas>("DebugCanvas");
            platform.debugData.resultsText = Make<TextMeshProUGUI>("Results");
            platform.debugData.discordTitleText = Make<TextMeshProUGUI>("DiscordTitle");
            platform.debugData.steamTitleText = Make<TextMeshProUGUI>("SteamTitle");
            platform.debugData.showDebugsKey = KeyCode.F1;
            platform.achievements = new[] { new AchievmentInfo { name = "ACH_FIRST_BATTLE" }, new AchievmentInfo { name = "ACH_ALL_ROUTES", id = 1 } };
            platform.stats = new[] { new StatInfo { name = "battles_won" } };
            platform.steamManagerGO = Engine.Prefab("SteamManager");
            platform.steamManagerGO.AddComponent<SteamManager>();
            gameObject.SetActive(true);
            return platform;
        }

        static Discord.Activity CurrentActivity(PlatformManager _platform)
        {
            var field = typeof(PlatformManager).GetField("discordActivityManager", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return ((Discord.ActivityManager)field.GetValue(_platform)).currentActivity;
        }

        [Fact]
        public void DiscordStartUpPointsSavesAtItsStorageAndLogsToThePanel()
        {
            var platform = MakePlatform(Target.Discord);
            Assert.Same(platform, PlatformManager.instance);
            Assert.Equal(storage + "/", SaveManager.CUSTOM_STORAGE_DIR);
            Assert.Equal(Color.green, platform.debugData.discordTitleText.color);
            Assert.Equal(Color.white, platform.debugData.steamTitleText.color);
            Assert.Equal("Log[Info] log hook set", platform.debugData.resultsText.text);
            Assert.False(platform.debugData.canvas.gameObject.activeSelf);

            var second = MakePlatform(Target.Discord, true);
            Assert.True(second == null);
            Assert.Same(platform, PlatformManager.instance);
            Assert.Equal(Color.white, second.debugData.discordTitleText.color);
        }

        [Fact]
        public void SteamStartUpInstantiatesTheSteamManagerAndTakesCallbacks()
        {
            var platform = MakePlatform(Target.Steam);
            Assert.NotNull(GameObject.Find("SteamManager(Clone)"));
            Assert.True(SteamManager.Initialized);
            Assert.Equal(Color.green, platform.debugData.steamTitleText.color);

            platform.UnlockAchievement(1);
            platform.UnlockAchievement(2);
            platform.UnlockAchievement(-1);
            Assert.True(SteamUserStats.GetAchievement("ACH_ALL_ROUTES", out bool unlocked) && unlocked);
            Assert.DoesNotContain(logs, line => line.Contains("unlocked"));
            Frames(1);
            Assert.Contains("STEAM: Achievement 'ACH_ALL_ROUTES' unlocked!", logs);
            Assert.Contains("STEAM: StoreStats - success", logs);
            Assert.Single(logs, line => line.Contains("unlocked"));

            Engine.Reset();
            MakePlatform(Target.Steam, true).UnlockAchievement(0);
            Assert.Equal(Color.white, PlatformManager.instance.debugData.steamTitleText.color);
            Frames(1);
            Assert.DoesNotContain("STEAM: Achievement 'ACH_FIRST_BATTLE' unlocked!", logs);
        }

        [Fact]
        public void AchievementsAndStatsReachOnlySteam()
        {
            var discord = MakePlatform(Target.Discord);
            discord.UnlockAchievement(0);
            discord.IncrementStat(0, 3);
            Assert.False(SteamUserStats.GetAchievement("ACH_FIRST_BATTLE", out bool unlocked) && unlocked);
            Assert.Equal(0, discord.stats[0].value);

            Engine.Reset();
            var steam = MakePlatform(Target.Steam);
            steam.IncrementStat(0, 2);
            steam.IncrementStat(0, 2);
            steam.IncrementStat(1, 2);
            Assert.True(SteamUserStats.GetStat("battles_won", out int sent));
            Assert.Equal(4, sent);
            steam.TestStat();
            Assert.Equal("STEAM TEST STAT: battles_won: 5", steam.debugData.resultsText.text);
        }

        [Fact]
        public void RichPresenceCarriesTheClassIconAndLevelWhileAStoryRuns()
        {
            var platform = MakePlatform(Target.Discord);
            platform.SetActivity("In Battle", "Turn 2", "logo_large", "ignored", "Large", "Small", true);
            var activity = CurrentActivity(platform);
            Assert.Equal("In Battle", activity.Details);
            Assert.Equal("Turn 2", activity.State);
            Assert.Equal("logo_large", activity.Assets.LargeImage);
            Assert.Equal("rp_class_logo", activity.Assets.SmallImage);
            Assert.Equal("Small", activity.Assets.SmallText);
            Assert.True(activity.Timestamps.Start > 0);
            Frames(1);
            Assert.Equal("DISCORD: Activity Update Successful", platform.debugData.resultsText.text);

            var store = Make<PersistDataStore>();
            Make<GameManager_Script>().narrativeFlowchart = Make<Flowchart>();
            GameManager_Script.instance.narrativeFlowchart.SetStringVariable("ClassLevel", "Lvl 2");
            string[] icons = { "rp_class_druid", "rp_class_fighter", "rp_class_ranger", "rp_class_logo" };
            for (int i = 0; i < icons.Length; i++)
            {
                store.tabletopClass = i;
                platform.SetActivity("In Story", "", "logo_large", "", "Large", "Small");
                Assert.Equal(icons[i], CurrentActivity(platform).Assets.SmallImage);
            }
            Assert.Equal("Lvl 2", CurrentActivity(platform).Assets.SmallText);
            Assert.Null(CurrentActivity(platform).State);
            Assert.Equal(0, CurrentActivity(platform).Timestamps.Start);

            Engine.Reset();
            MakePlatform(Target.Steam).SetActivity("At the menu", "", "", "", "", "");
            Assert.Equal("At the menu", SteamFriends.GetRichPresence("#Status_AtMainMenu"));
        }

        [Fact]
        public void ScreenshotsGoToSteamOrToAFileInThePersistentDataFolder()
        {
            MakePlatform(Target.Steam).TestScreenShot();
            Assert.Equal(1, SteamScreenshots.triggeredCount);

            Engine.Reset();
            MakePlatform(Target.Itch).SaveScreenshot();
            Assert.True(File.Exists(PlatformManager.ScreenShotName()));
            Assert.StartsWith(storage + "/p_", PlatformManager.ScreenShotName());
        }

        [Fact]
        public void TheDebugKeyTogglesThePanelOutsideReleaseBuilds()
        {
            var platform = MakePlatform(Target.Xbox);
            var panel = platform.debugData.canvas.gameObject;
            Engine.PressKey(KeyCode.F1);
            Frames(1);
            Assert.True(panel.activeSelf);
            Frames(1);
            Assert.True(panel.activeSelf);
            Engine.PressKey(KeyCode.F1);
            Frames(1);
            Assert.False(panel.activeSelf);

            platform.releaseBuild = true;
            Engine.PressKey(KeyCode.F1);
            Frames(1);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void TestCallsReportUserOverlayActivityAndSaves()
        {
            var platform = MakePlatform(Target.Discord);
            var results = platform.debugData.resultsText;
            platform.TestGetUserInfo();
            Frames(1);
            Assert.Matches("^DISCORD TEST: UN: " + Environment.UserName + " ID: -?[0-9]+$", results.text);
            platform.DiscordTestOverlay();
            Assert.Equal("DISCORD TEST: Overlay is disabled", results.text);
            platform.DiscordTestActivity();
            Frames(1);
            Assert.Equal("DISCORD TEST: Activity Display Successful", results.text);
            platform.DiscordTestGetSavePath();
            Assert.Equal("DISCORD TEST: SavePath: " + storage, results.text);
            platform.DiscordTestCheckSaveFiles();
            Assert.Equal("DISCORD TEST: No Save files found", results.text);
            File.WriteAllText(Path.Combine(storage, "save.json"), "{}");
            platform.DiscordTestCheckSaveFiles();
            Assert.StartsWith("DISCORD TEST: File: save.json size: 2 last_modified: ", results.text);

            Engine.Reset();
            var steam = MakePlatform(Target.Steam);
            steam.TestGetUserInfo();
            Assert.Equal("STEAM TEST: UN: " + Environment.UserName, steam.debugData.resultsText.text);
        }

        [Fact]
        public void UtilitiesUnlockAchievementReachesSteam()
        {
            MakePlatform(Target.Steam);
            var block = MakeBlock();
            var utility = AddCommand<tabletop_utilities>(block);
            Set(utility, "controlMode", tabletop_utilities.ControlMode.UnlockAchievement);
            Set(utility, "achievmentIndex", 1);
            block.StartExecution();
            Assert.True(SteamUserStats.GetAchievement("ACH_ALL_ROUTES", out bool unlocked) && unlocked);
        }

        [Fact]
        public void UtilitiesGlobalStatIncrementRaisesTheStatOnSteam()
        {
            var platform = MakePlatform(Target.Steam);
            platform.stats = new[] { new StatInfo { name = "goblins_routed" }, new StatInfo { name = "books_read" } };
            var block = MakeBlock();
            var utility = AddCommand<tabletop_utilities>(block);
            Set(utility, "controlMode", tabletop_utilities.ControlMode.GlobalStatIncrement);
            Set(utility, "achievmentIndex", 1);
            Set(utility, "statIncrement", 4);
            block.StartExecution();
            Assert.True(SteamUserStats.GetStat("books_read", out int sent));
            Assert.Equal(4, sent);
            Assert.Equal(0, platform.stats[0].value);
        }
    }
}
