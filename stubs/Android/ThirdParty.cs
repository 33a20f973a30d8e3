// Stand-ins for the Android-only libraries the app names: AndroidX (CardView, ContextCompat,
// FileProvider, ActivityCompat), FFImageLoading (image views loaded from a URL), Plugin.Media (the
// camera: the phone's photo command), Plugin.CurrentActivity, Plugin.Geolocator (the phone's gps
// command), the badge and radial-progress views, and the few Xamarin.Essentials members the app calls.
using System;
using System.Net;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Widget;

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public void SetCardBackgroundColor(Android.Graphics.Color color) => SetBackgroundColor(color);
        public float Radius { get; set; }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Every permission reads as granted here; Android reports whether the app actually holds
        /// it.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
        /// <summary>
        /// Always black, whatever the id; AndroidX returns the color resource that the id names.
        /// </summary>
        public static Android.Graphics.Color GetColor(Context context, int id) => Android.Graphics.Color.Black;
    }
    public static class FileProvider
    {
        /// <summary>
        /// The URI is built straight from the absolute path, while AndroidX maps it through the
        /// provider's configured paths and throws for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/" + file.AbsolutePath.TrimStart('/'));
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    /// <summary>
    /// Corner radius, circular and anti-alias settings change nothing about the bitmap here, unlike
    /// AndroidX.
    /// </summary>
    public class RoundedBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        public RoundedBitmapDrawable(Android.Graphics.Bitmap b) : base(b) { }
        public float CornerRadius { get; set; }
        public bool Circular { get; set; }
        public void SetAntiAlias(bool aa) { }
    }
    public static class RoundedBitmapDrawableFactory
    {
        public static RoundedBitmapDrawable Create(Android.Content.Res.Resources res, Android.Graphics.Bitmap src) => new RoundedBitmapDrawable(src);
    }
}
namespace AndroidX.RecyclerView.Widget { public class RecyclerView : Android.Views.ViewGroup { public RecyclerView(Context context) : base(context) { } } }

namespace FFImageLoading.Views
{
    public class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }
}

namespace FFImageLoading.Cache { public enum CacheType { Memory, Disk, All } }
namespace FFImageLoading.Transformations { public class CircleTransformation { } }

namespace FFImageLoading.Work
{
    /// <summary>An image load: the picture is fetched from its address and shown in the view; a failed fetch leaves the view as it is.</summary>
    public class TaskParameter
    {
        readonly string url;
        internal TaskParameter(string url) { this.url = url; }
        public TaskParameter Error(Action<Exception> action) { on_error = action; return this; }
        Action<Exception> on_error;
        public void Into(ImageView view)
        {
            // Each call downloads the picture again, with no memory or disk cache, unlike
            // FFImageLoading, which caches loaded images; InvalidateCacheAsync has nothing to
            // clear.
            Task.Run(() =>
            {
                try
                {
                    using var client = new WebClient();
                    var bytes = client.DownloadData(url);
                    var bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    StandIn.Phone.Post(() => view.SetImageBitmap(bitmap));
                }
                catch (Exception ex) { if (on_error != null) StandIn.Phone.Post(() => on_error(ex)); }
            });
        }
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();
        public FFImageLoading.Work.TaskParameter LoadUrl(string url) => new FFImageLoading.Work.TaskParameter(url);
        public Task InvalidateCacheAsync(FFImageLoading.Cache.CacheType type) => Task.CompletedTask;
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }
    public class StoreMediaOptions { public string Directory { get; set; } public string Name { get; set; } }
    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public bool SaveToAlbum { get; set; }
        public bool AllowCropping { get; set; }
        public int CustomPhotoSize { get; set; }
        public int MaxWidthHeight { get; set; }
    }
    public class PickMediaOptions { public PhotoSize PhotoSize { get; set; } public int CompressionQuality { get; set; } = 100; }
    public class MediaFile : IDisposable
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
        public string AlbumPath => Path;
        public System.IO.Stream GetStream() => System.IO.File.OpenRead(Path);
        public void Dispose() { }
    }
    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    /// <summary>The camera and gallery: a photo is the image file the phone's photo command names.</summary>
    public static class CrossMedia
    {
        public static Plugin.Media.Abstractions.IMedia Current { get; } = new Phone_Camera();
        class Phone_Camera : Plugin.Media.Abstractions.IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;
            /// <summary>
            /// The options are ignored: the file comes back as the phone named it, with none of the
            /// plugin's resizing, compression, cropping or album saving.
            /// </summary>
            public async Task<Plugin.Media.Abstractions.MediaFile> TakePhotoAsync(Plugin.Media.Abstractions.StoreCameraMediaOptions options) => Media_File(await StandIn.Phone_Picks.Wait_For_Media());
            public async Task<Plugin.Media.Abstractions.MediaFile> PickPhotoAsync(Plugin.Media.Abstractions.PickMediaOptions options = null) => Media_File(await StandIn.Phone_Picks.Wait_For_Media());
            /// <summary>No file (the request was cancelled) gives null, as the plugin does.</summary>
            static Plugin.Media.Abstractions.MediaFile Media_File(string file) => file == null ? null : new Plugin.Media.Abstractions.MediaFile(file);
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity { Android.App.Activity Activity { get; } void Init(Android.App.Activity activity, Android.OS.Bundle bundle); }
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new Phone_Activity();
        class Phone_Activity : ICurrentActivity
        {
            public Android.App.Activity Activity => StandIn.Phone.Current;
            public void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
        }
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
        public double Altitude { get; set; }
        public double Speed { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, System.Threading.CancellationToken? token = null, bool includeHeading = false);
        Task<Position> GetLastKnownLocationAsync();
    }
}

namespace Plugin.Geolocator
{
    /// <summary>The position is the one the phone's gps command set; with none, there is no position (null).</summary>
    public static class CrossGeolocator
    {
        public static Plugin.Geolocator.Abstractions.IGeolocator Current { get; } = new Phone_Gps();
        class Phone_Gps : Plugin.Geolocator.Abstractions.IGeolocator
        {
            public double DesiredAccuracy { get; set; }
            public bool IsGeolocationAvailable => true;
            public bool IsGeolocationEnabled => StandIn.Phone.Position != null;
            Plugin.Geolocator.Abstractions.Position Now()
            {
                var p = StandIn.Phone.Position;
                return p == null ? null : new Plugin.Geolocator.Abstractions.Position { Latitude = p.Latitude, Longitude = p.Longitude, Accuracy = p.Accuracy, Timestamp = DateTimeOffset.Now };
            }
            /// <summary>
            /// Timeout, token and heading are ignored and the answer is immediate; Altitude and
            /// Speed stay 0, and Timestamp is the time of the call.
            /// </summary>
            public Task<Plugin.Geolocator.Abstractions.Position> GetPositionAsync(TimeSpan? timeout = null, System.Threading.CancellationToken? token = null, bool includeHeading = false) => Task.FromResult(Now());
            public Task<Plugin.Geolocator.Abstractions.Position> GetLastKnownLocationAsync() => Task.FromResult(Now());
        }
    }
}

namespace RU.Nikartm.Support
{
    /// <summary>An image with a counter badge (the cart icon).</summary>
    public class ImageBadgeView : ImageView
    {
        public ImageBadgeView(Context context) : base(context) { }
        public int BadgeValue { get; private set; }
        public ImageBadgeView SetBadgeValue(int value) { BadgeValue = value; return this; }
        public ImageBadgeView SetBadgeOvalAfterFirst(bool v) => this;
        public ImageBadgeView SetBadgeTextSize(float size) => this;
        public ImageBadgeView SetMaxBadgeValue(int max) => this;
        public ImageBadgeView SetShowCounter(bool show) => this;
        public ImageBadgeView SetBadgePadding(int padding) => this;
        public override string Describe() => "badge " + BadgeValue;
    }
}

namespace RadialProgress
{
    public class RadialProgressView : Android.Views.View
    {
        public RadialProgressView(Context context) : base(context) { }
        public float Value { get; set; }
        public float MaxValue { get; set; } = 100;
        public override string Describe() => "progress " + Value + "/" + MaxValue;
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Both do nothing here, whereas Xamarin.Essentials records the activity in Init and
        /// completes pending permission requests in OnRequestPermissionsResult.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
    public static class Permissions { }
}
