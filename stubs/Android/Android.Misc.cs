// Stand-in for the smaller Android namespaces the app names (Mono.Android): telephony, settings and
// the media store, the web view, permissions, and a few classes only named in `using static` lines.
using System;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string LocationHardware = "android.permission.LOCATION_HARDWARE";
            public const string AccessMockLocation = "android.permission.ACCESS_MOCK_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string Internet = "android.permission.INTERNET";
        }
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>
        /// Always empty; on Android this reads the SIM's line-1 number.
        /// </summary>
        public string Line1Number => "";
        public string DeviceId => Android.OS.Build.Serial;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Ignores the resolver: android_id gives a fixed value and any other name gives null,
            /// where Android reads the secure settings table.
            /// </summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => name == AndroidId ? "standin0001" : null;
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
                /// <summary>Saves the picture into the phone's Pictures folder.</summary>
                public static string InsertImage(Android.Content.ContentResolver cr, Android.Graphics.Bitmap source, string title, string description)
                {
                    string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(StandIn.Phone_Storage.Shared_Folder, "Pictures")).FullName;
                    string file = System.IO.Path.Combine(folder, string.Concat(title.Split(System.IO.Path.GetInvalidFileNameChars())) + ".jpg");
                    System.IO.File.WriteAllBytes(file, source.Bytes);
                    StandIn.Phone.Print("picture saved: " + file);
                    return file;
                }
            }
        }
        public static class Video { }
    }
}

namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object { }
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public void SetSupportZoom(bool support) { }
    }
    public class WebStorage : Java.Lang.Object { }
    /// <summary>A web view that records the page it was asked to load (the phone shows the address).</summary>
    public class WebView : Android.Views.View
    {
        public WebView(Android.Content.Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public Android.Views.ScrollbarStyles ScrollBarStyle { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public void SetWebViewClient(WebViewClient client) { }
        public void LoadUrl(string url) { Url = url; StandIn.Phone.Print("web view loads: " + url); }
        public void LoadData(string data, string mimeType, string encoding) { Url = "data:" + mimeType; }
        /// <summary>
        /// Always false, because this web view keeps no history.
        /// </summary>
        public bool CanGoBack() => false;
        public void GoBack() { }
        public override string Describe() => "page " + Url;
    }
}

namespace Android.Views
{
    public enum ScrollbarStyles { InsideOverlay = 0, OutsideOverlay = 33554432 }
}

namespace Android.Media { public class MediaScannerConnection : Java.Lang.Object { } }
namespace Android.Database { public interface ICursor { } }
namespace Android.Net.Http { public class AndroidHttpClient : Java.Lang.Object { } }
namespace Android.Icu.Text { public class CaseMap : Java.Lang.Object { } }
namespace Android.Icu.Util { public class Calendar : Java.Lang.Object { } }
namespace Android.Graphics { public class ColorSpace : Java.Lang.Object { } }
namespace Java.Net { public class Proxy : Java.Lang.Object { } public class URL : Java.Lang.Object { public URL(string spec) { } } }
namespace Java.Text { public class SimpleDateFormat : Java.Lang.Object { public SimpleDateFormat(string pattern) { } } }
namespace Java.Util
{
    public class Date : Java.Lang.Object { }
    public class Calendar : Java.Lang.Object { }
}
namespace Java.Util.Concurrent
{
    public enum TimeUnit { Milliseconds, Seconds, Minutes }
}
namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener { void OnComplete(Task task); }
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsSuccessful { get; }
        public abstract Java.Lang.Object Result { get; }
        public abstract Java.Lang.Exception Exception { get; }
        /// <summary>
        /// Calls the listener at once on the caller's thread; Android calls it on the main thread
        /// when the task completes.
        /// </summary>
        public Task AddOnCompleteListener(IOnCompleteListener listener) { listener.OnComplete(this); return this; }
        public Task AddOnCompleteListener(Android.App.Activity activity, IOnCompleteListener listener) { StandIn.Phone.Post(() => listener.OnComplete(this)); return this; }
    }
}
namespace Android.Text.Style { public class ForegroundColorSpan : Java.Lang.Object { public ForegroundColorSpan(Android.Graphics.Color color) { } } }
namespace Android.Text.Format { public static class DateUtils { } }
namespace Android.Graphics.Drawables.Shapes { public class OvalShape : Java.Lang.Object { } }
