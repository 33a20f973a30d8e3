// Stand-in for Android.Content (Mono.Android): contexts, intents and their extras, resources.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";
        public const string WindowService = "window";

        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public Context ApplicationContext => Android.App.Application.Context;
        public Res.Resources Resources => Res.Resources.System;
        public string PackageName => StandIn.Resources.Package_Name;
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Java.IO.File FilesDir => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(StandIn.Phone_Storage.Root, "files")).FullName);
        public Java.IO.File CacheDir => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(StandIn.Phone_Storage.Root, "cache")).FullName);
        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(StandIn.Phone_Storage.Shared_Folder, "Android", type ?? "")).FullName);

        static readonly Dictionary<string, Func<Java.Lang.Object>> services = new Dictionary<string, Func<Java.Lang.Object>>
        {
            [ConnectivityService] = () => new Android.Net.ConnectivityManager(),
            [LocationService] = () => new Android.Locations.LocationManager(),
            [InputMethodService] = () => new Android.Views.InputMethods.InputMethodManager(),
            [NotificationService] = () => new Android.App.NotificationManager(),
            [TelephonyService] = () => new Android.Telephony.TelephonyManager(),
        };
        /// <summary>
        /// Only the layout inflater and the five names in the table above give a manager; any other
        /// name, including WindowService and VibratorService, gives null in this stub, while
        /// Android returns a manager for these too.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == LayoutInflaterService ? new LayoutInflater(this) : services.TryGetValue(name, out var make) ? make() : null;

        public virtual void StartActivity(Intent intent) => Android.App.Activity.Launch(null, intent, -1);
        /// <summary>
        /// Does nothing here; Android delivers the intent to matching broadcast receivers.
        /// </summary>
        public void SendBroadcast(Intent intent) { }
        /// <summary>
        /// Starts nothing and always gives null, unlike Android, which starts the service and
        /// returns its component name.
        /// </summary>
        public ComponentName StartService(Intent intent) => null;
        /// <summary>
        /// Always Granted in this stub; Android reports the permission's real state.
        /// </summary>
        public PM.Permission CheckSelfPermission(string permission) => PM.Permission.Granted;
    }

    public class ContextWrapper : Context { }

    public class ComponentName : Java.Lang.Object { }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// Opens uri.Path as a local file, so content URIs are not resolved through a provider as
        /// on Android.
        /// </summary>
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(uri.Path);
    }

    public interface IDialogInterface { void Dismiss(); void Cancel(); }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000, ClearTask = 0x8000, ClearTop = 0x4000000, SingleTop = 0x20000000, NoHistory = 0x40000000,
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, NewDocument = 0x80000, ClearWhenTaskReset = 0x80000, NoAnimation = 0x10000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        public Intent() { }
        public Intent(Context context, Type type) { Component_Type = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Type Component_Type { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; private set; }
        public IReadOnlyDictionary<string, object> Extra_Values => extras;

        Intent Put(string name, object value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, float value) => Put(name, value);
        public Intent PutExtra(string name, byte[] value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value);
        public Intent PutExtras(Android.OS.Bundle bundle) { foreach (var k in bundle.KeySet()) extras[k] = bundle.Get_Value(k); return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        /// <summary>
        /// An int extra is also read as a long here; Android returns the default value for an extra
        /// that is not a long.
        /// </summary>
        public long GetLongExtra(string name, long defaultValue) => extras.TryGetValue(name, out var v) && (v is long || v is int) ? Convert.ToInt64(v) : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => extras.TryGetValue(name, out var v) && v is double d ? d : defaultValue;
        public byte[] GetByteArrayExtra(string name) => extras.TryGetValue(name, out var v) ? v as byte[] : null;
        public string[] GetStringArrayExtra(string name) => extras.TryGetValue(name, out var v) ? v as string[] : null;
        public Java.Lang.Object GetParcelableExtra(string name) => extras.TryGetValue(name, out var v) ? v as Java.Lang.Object : null;
        public bool HasExtra(string name) => extras.ContainsKey(name);
        public Android.OS.Bundle Extras { get { if (extras.Count == 0) return null; var b = new Android.OS.Bundle(); foreach (var e in extras) b.Put_Value(e.Key, e.Value); return b; } }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri uri, string type) { Data = uri; Type = type; return this; }
        /// <summary>
        /// Gives the target unchanged; Android wraps it in a chooser intent carrying the title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;

        public override string ToString() =>
            string.Join(" ", new[] { Action, Data?.ToString(), Type }.Where(s => !string.IsNullOrEmpty(s)))
            + (extras.Count > 0 ? " " + string.Join(" ", extras.Select(e => e.Key + "=" + e.Value)) : "");
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, KeyboardHidden = 0x20, Keyboard = 0x10, UiMode = 0x200, ScreenLayout = 0x100, SmallestScreenSize = 0x800 }
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128 }
    public class PackageInfo : Java.Lang.Object { public string VersionName { get; set; } = "1.0"; public int VersionCode { get; set; } = 1; public long LongVersionCode => VersionCode; }
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Ignores the package name and flags; Android throws NameNotFoundException for an unknown
        /// package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo();
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo();
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public class NotFoundException : global::System.Exception { public NotFoundException(string m) : base(m) { } }
    }
    public class Configuration : Java.Lang.Object { }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception { public ActivityNotFoundException(string m) : base(m) { } }
}
