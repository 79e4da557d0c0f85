// Stand-in for the Discord Game SDK and the Discord client it talks to, which is a host program and
// not rebuilt: the activity is kept in memory and answered at the next RunCallbacks, the current
// user is the account running the program, the overlay is off, and storage lists the files of a
// folder the host sets (StorageManager.hostPath).
using System;
using System.Globalization;
using System.IO;

namespace Discord
{
    public enum CreateFlags { Default = 0 }

    public enum LogLevel { Error = 1, Warn, Info, Debug }

    public enum Result { Ok = 0, InternalError = 4 }

    public struct User
    {
        public long Id;
        public string Username;
    }

    public struct FileStat
    {
        public string Filename;
        public ulong Size;
        public ulong LastModified;
    }

    public struct ActivityTimestamps
    {
        public long Start;
    }

    public struct ActivityAssets
    {
        public string LargeImage;
        public string LargeText;
        public string SmallImage;
        public string SmallText;
    }

    public struct Activity
    {
        public string State;
        public string Details;
        public ActivityTimestamps Timestamps;
        public ActivityAssets Assets;
    }

    public class Discord : IDisposable
    {
        public delegate void SetLogHookHandler(LogLevel level, string message);

        readonly ApplicationManager applicationManager = new ApplicationManager();
        readonly ActivityManager activityManager = new ActivityManager();
        readonly OverlayManager overlayManager = new OverlayManager();
        readonly UserManager userManager = new UserManager();
        readonly StorageManager storageManager = new StorageManager();

        public Discord(long _clientId, ulong _flags) { }

        public void SetLogHook(LogLevel _minLevel, SetLogHookHandler _callback)
        {
            // Here the hook gets one fixed Info line right away when _minLevel allows it. The
            // Discord SDK passes it only messages the SDK itself logs.
            if (LogLevel.Info <= _minLevel) _callback(LogLevel.Info, "log hook set");
        }

        public void RunCallbacks()
        {
            activityManager.Answer();
            userManager.Answer();
        }

        public void Dispose() { }

        public ApplicationManager GetApplicationManager() { return applicationManager; }
        public ActivityManager GetActivityManager() { return activityManager; }
        public OverlayManager GetOverlayManager() { return overlayManager; }
        public UserManager GetUserManager() { return userManager; }
        public StorageManager GetStorageManager() { return storageManager; }
    }

    public class ApplicationManager
    {
        public string GetCurrentLocale() { return CultureInfo.CurrentCulture.Name; }

        /// <summary>
        /// Always "local" here. The SDK reports the branch the game was launched from.
        /// </summary>
        public string GetCurrentBranch() { return "local"; }
    }

    public class ActivityManager
    {
        public delegate void UpdateActivityHandler(Result result);

        UpdateActivityHandler pending;

        public Activity currentActivity { get; private set; }

        public void UpdateActivity(Activity _activity, UpdateActivityHandler _callback)
        {
            currentActivity = _activity;
            pending += _callback;
        }

        internal void Answer()
        {
            var callbacks = pending;
            pending = null;
            if (callbacks != null) callbacks(Result.Ok);
        }
    }

    public class OverlayManager
    {
        /// <summary>
        /// Always false here. The SDK reports whether the user has the overlay on.
        /// </summary>
        public bool IsEnabled() { return false; }
    }

    public class UserManager
    {
        public delegate void CurrentUserUpdateHandler();

        CurrentUserUpdateHandler handlers;
        bool updatePending;

        // Raised at the first RunCallbacks after a handler is added.
        public event CurrentUserUpdateHandler OnCurrentUserUpdate
        {
            add { handlers += value; updatePending = true; }
            remove { handlers -= value; }
        }

        public User GetCurrentUser()
        {
            string username = Environment.UserName;
            // The id is built from the operating-system user name, not a Discord account. For
            // "ab": 17*31+97 = 624, then 624*31+98 = 19442.
            long id = 17;
            foreach (char c in username) id = id * 31 + c;
            return new User { Id = id, Username = username };
        }

        internal void Answer()
        {
            if (!updatePending) return;
            updatePending = false;
            if (handlers != null) handlers();
        }
    }

    public class StorageManager
    {
        // The folder the host sets for the user's storage.
        public static string hostPath = Path.Combine(Directory.GetCurrentDirectory(), "DiscordStorage");

        public string GetPath() { return hostPath; }

        string[] Files()
        {
            if (!Directory.Exists(hostPath)) return new string[0];
            var files = Directory.GetFiles(hostPath);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        public int Count() { return Files().Length; }

        public FileStat StatAt(int _index)
        {
            var info = new FileInfo(Files()[_index]);
            return new FileStat { Filename = info.Name, Size = (ulong)info.Length, LastModified = (ulong)new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeSeconds() };
        }
    }
}
