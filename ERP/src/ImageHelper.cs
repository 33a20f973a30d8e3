using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Plugin.Media;

namespace ERP
{
    /// <summary>
    /// Pictures of the screens: loads an address into an image view, turns a view's picture into
    /// JPEG bytes and back, and takes a photo with the camera. Failures are swallowed, as in the
    /// rest of the app: the view keeps what it showed.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// FFImageLoading fetches the picture in the background and shows it when it arrives.
        /// </summary>
        public void Load_Image(string url, ImageViewAsync image_view)
        {
            try
            {
                if (string.IsNullOrEmpty(url) || image_view == null)
                {
                    return;
                }
                ImageService.Instance.LoadUrl(url).Into(image_view);
            }
            catch (Exception) { }
        }

        public void Set_Image_FromUrl_Async(string url, ImageViewAsync image_view)
        {
            Load_Image(url, image_view);
        }

        /// <summary>
        /// For a plain ImageView: the bytes are downloaded off the UI thread and set on it.
        /// </summary>
        public async void Set_Image_FromUrl_Async_ImageView(string url, ImageView image_view)
        {
            try
            {
                byte[] data;
                using (WebClient webclient = new WebClient())
                {
                    data = await webclient.DownloadDataTaskAsync(url);
                }
                Set_Image_Byte_To_ImageView(data, image_view);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The view's picture as JPEG bytes, or null when it shows none. The size name is one of
        /// MyEnum.ImageSize (High keeps the picture as it is, Medium and Low halve and quarter it).
        /// </summary>
        public byte[] Get_ImageByte_From_ImageView(ImageView image_view, string image_size)
        {
            return Get_ImageByte_From_ImageView(image_view, image_size, 0);
        }

        public byte[] Get_ImageByte_From_ImageView(ImageView image_view, string image_size, int rotation)
        {
            try
            {
                BitmapDrawable drawable = image_view.Drawable as BitmapDrawable;
                if (drawable == null || drawable.Bitmap == null)
                {
                    return null;
                }
                Bitmap bitmap = drawable.Bitmap;
                int divider = image_size == MyEnum.ImageSize.Low.ToString() ? 4 : image_size == MyEnum.ImageSize.Medium.ToString() ? 2 : 1;
                if (divider > 1)
                {
                    bitmap = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, bitmap.Width / divider), Math.Max(1, bitmap.Height / divider), false);
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    return stream.ToArray();
                }
            }
            catch (Exception) { }
            return null;
        }

        public void Set_Image_Byte_To_ImageView(byte[] image_byte, ImageView image_view)
        {
            try
            {
                if (image_byte == null || image_byte.Length == 0)
                {
                    return;
                }
                image_view.SetImageBitmap(BitmapFactory.DecodeByteArray(image_byte, 0, image_byte.Length));
            }
            catch (Exception) { }
        }

        public void Clear_ImageView(ImageView image_view)
        {
            try
            {
                image_view.SetImageDrawable(null);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Takes a photo with the camera and shows it in the view. True when a photo was taken.
        /// </summary>
        public async Task<bool> TakePhoto(Activity activity, ImageView image_view)
        {
            try
            {
                await CrossMedia.Current.Initialize();
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium,
                    CompressionQuality = 90
                });
                if (file == null)
                {
                    return false;
                }
                byte[] data = File.ReadAllBytes(file.Path);
                Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                if (bitmap == null)
                {
                    return false;
                }
                activity.RunOnUiThread(() => image_view.SetImageBitmap(bitmap));
                return true;
            }
            catch (Exception) { }
            return false;
        }

        public async void Image_Take_From_Camera(Activity activity, ImageView image_view)
        {
            await TakePhoto(activity, image_view);
        }
    }
}
