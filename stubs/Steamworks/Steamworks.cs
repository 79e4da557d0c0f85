// Stand-in for Steamworks.NET and the Steam client it talks to, which is a host program and not
// rebuilt: achievements, stats, rich presence and screenshots are kept in memory, and stored-stats
// callbacks are queued until SteamAPI.RunCallbacks delivers them. The app id comes from the
// SteamAppId environment variable, 0 without one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint _value) { m_AppId = _value; }
    }

    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t _appId) { m_GameID = _appId.m_AppId; }

        public static explicit operator ulong(CGameID _id) { return _id.m_GameID; }
    }

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public class Callback<T> : SteamAPI.IDispatch
    {
        readonly Action<T> handler;

        Callback(Action<T> _handler) { handler = _handler; }

        void SteamAPI.IDispatch.Dispatch(object _result)
        {
            if (_result is T result) handler(result);
        }

        public static Callback<T> Create(Action<T> _handler)
        {
            var callback = new Callback<T>(_handler);
            SteamAPI.handlers.Add(callback);
            return callback;
        }
    }

    public static class SteamAPI
    {
        internal interface IDispatch
        {
            void Dispatch(object _result);
        }

        internal static readonly List<IDispatch> handlers = new List<IDispatch>();
        internal static readonly List<object> queued = new List<object>();

        // Delivers what is queued to the handlers registered for its type.
        public static void RunCallbacks()
        {
            var batch = queued.ToArray();
            queued.Clear();
            foreach (var result in batch)
            {
                foreach (var registered in handlers.ToArray()) registered.Dispatch(result);
            }
        }

        internal static void Restart()
        {
            handlers.Clear();
            queued.Clear();
            SteamUserStats.Restart();
            SteamFriends.richPresence.Clear();
            SteamScreenshots.triggeredCount = 0;
            SteamManager.Initialized = false;
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            uint.TryParse(Environment.GetEnvironmentVariable("SteamAppId"), out uint appId);
            return new AppId_t(appId);
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        static readonly List<string> achievedSinceStore = new List<string>();
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

        public static bool SetAchievement(string _name)
        {
            // Any name is accepted and true is returned, even before stats are requested; Steam
            // returns false for a name not defined for the app.
            if (achieved.Add(_name)) achievedSinceStore.Add(_name);
            return true;
        }

        public static bool GetAchievement(string _name, out bool _achieved)
        {
            // An unknown name gives true with _achieved false here, where Steam returns false.
            _achieved = achieved.Contains(_name);
            return true;
        }

        public static bool SetStat(string _name, int _data)
        {
            stats[_name] = _data;
            return true;
        }

        public static bool GetStat(string _name, out int _data)
        {
            return stats.TryGetValue(_name, out _data);
        }

        public static bool StoreStats()
        {
            ulong gameID = SteamUtils.GetAppID().m_AppId;
            // The store always reports k_EResultOK and is queued at once, with no round trip to a
            // server.
            SteamAPI.queued.Add(new UserStatsStored_t { m_nGameID = gameID, m_eResult = EResult.k_EResultOK });
            foreach (var name in achievedSinceStore)
            {
                SteamAPI.queued.Add(new UserAchievementStored_t { m_nGameID = gameID, m_rgchAchievementName = name, m_nMaxProgress = 0 });
            }
            achievedSinceStore.Clear();
            return true;
        }

        internal static void Restart()
        {
            achieved.Clear();
            achievedSinceStore.Clear();
            stats.Clear();
        }
    }

    public static class SteamFriends
    {
        internal static readonly Dictionary<string, string> richPresence = new Dictionary<string, string>();

        public static bool SetRichPresence(string _key, string _value)
        {
            richPresence[_key] = _value;
            return true;
        }

        public static string GetRichPresence(string _key)
        {
            return richPresence.TryGetValue(_key, out var value) ? value : "";
        }

        // The user name of the account running the program.
        public static string GetPersonaName() { return Environment.UserName; }
    }

    public static class SteamScreenshots
    {
        public static int triggeredCount { get; internal set; }

        public static void TriggerScreenshot() { triggeredCount++; }
    }
}

// Steamworks.NET's usual manager component: initialised once one has woken, it runs the callbacks
// every frame.
public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; internal set; }

    /// <summary>
    /// Initialized turns true in Awake with no SteamAPI.Init call, so it is true even with no Steam
    /// client running; Steamworks.NET's manager leaves it false when Init fails.
    /// </summary>
    void Awake() { Initialized = true; }

    void Update() { Steamworks.SteamAPI.RunCallbacks(); }
}
