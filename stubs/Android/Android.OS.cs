// Stand-in for Android.OS (Mono.Android): bundles, the build, handlers on the UI thread and the
// phone's storage folder.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryDcim = "DCIM";
        /// <summary>The phone's shared storage: a folder under the phone's storage root.</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(StandIn.Phone_Storage.Shared_Folder);
        /// <summary>
        /// Creates the folder, which Android's call does not; there the caller must create it.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(StandIn.Phone_Storage.Shared_Folder, type)).FullName);
        public static string ExternalStorageState => "mounted";
        public const string MediaMounted = "mounted";
    }

    public interface IParcelable { }
    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal void Put_Value(string key, object value) => values[key] = value;
        internal object Get_Value(string key) => values.TryGetValue(key, out var v) ? v : null;
        public IEnumerable<string> KeySet() => values.Keys;
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public string GetString(string key) => Get_Value(key) as string;
        public int GetInt(string key) => Get_Value(key) is int i ? i : 0;
        public Java.Lang.Object Get(string key) => Get_Value(key) as Java.Lang.Object;
        public bool ContainsKey(string key) => values.ContainsKey(key);
    }

    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30 }

    public static class Build
    {
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "Stand-in";
        public static string Serial => "STANDIN0001";
        public static string Brand => "standin";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
            public static string Release => "11";
        }
    }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => MainLooper;
    }

    /// <summary>Posts work to the phone's UI thread.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored, so every handler posts to the phone's UI thread.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { StandIn.Phone.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable r) => Post(r.Run);
        public bool PostDelayed(Action action, long delayMillis) { StandIn.Phone.Post_Delayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
        /// <summary>
        /// Does nothing, so work already posted still runs; Android removes pending callbacks and
        /// messages, and for a null token it removes all of them.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
    }

    public class StrictMode
    {
        public class VmPolicy : Java.Lang.Object
        {
            public class Builder : Java.Lang.Object { public VmPolicy Build() => new VmPolicy(); }
        }
        public static void SetVmPolicy(VmPolicy policy) { }
    }
}
