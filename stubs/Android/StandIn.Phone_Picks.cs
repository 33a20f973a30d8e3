// Stand-in only: a camera, gallery or crop request of the app, waiting for the phone's photo command.
// The photo command answers the waiting request (or, with none waiting, is kept for the next
// Plugin.Media call); the back key cancels it. The phone does not wait on an open request.
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace StandIn
{
    public static class Phone_Picks
    {
        static (Activity activity, Intent intent, int code)? waiting;
        static TaskCompletionSource<string> waiting_media;

        internal static void Wait_For(Activity caller, Intent intent, int requestCode) => waiting = (caller, intent, requestCode);

        internal static Task<string> Wait_For_Media()
        {
            if (Phone.Photo_File != null) { var f = Phone.Photo_File; Phone.Photo_File = null; return Task.FromResult(f); }
            waiting_media = new TaskCompletionSource<string>();
            Phone.Print("camera: waiting for a photo");
            return waiting_media.Task;
        }

        /// <summary>The phone's photo command: the file goes to whatever is waiting for a picture.</summary>
        public static void Photo(string file)
        {
            if (waiting_media != null) { var w = waiting_media; waiting_media = null; w.SetResult(file); return; }
            if (waiting is (Activity activity, Intent intent, int code))
            {
                waiting = null;
                var data = new Intent();
                data.Data = Android.Net.Uri.FromFile(new Java.IO.File(file));
                var bitmap = Android.Graphics.BitmapFactory.DecodeFile(file);
                // A gallery pick answers with the picture's address alone; a crop also hands back the bitmap.
                if (bitmap != null && intent.Action != Intent.ActionPick) data.PutExtra("data", bitmap);
                activity.Deliver_Result(code, Result.Ok, data);
                return;
            }
            Phone.Photo_File = file;
        }

        /// <summary>True while a Plugin.Media call waits for a photo.</summary>
        public static bool Waiting_For_Media => waiting_media != null;

        /// <summary>The back key on an open request: the app gets a cancelled result (no file, or Result.Canceled).</summary>
        public static bool Cancel()
        {
            if (waiting_media != null) { var w = waiting_media; waiting_media = null; w.SetResult(null); return true; }
            if (waiting is (Activity activity, Intent intent, int code)) { waiting = null; activity.Deliver_Result(code, Result.Canceled, null); return true; }
            return false;
        }

        public static void Reset() { waiting = null; waiting_media = null; }
    }
}
