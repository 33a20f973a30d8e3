// Stand-in for Android.Graphics (Mono.Android): colours, and bitmaps that keep the bytes of the image
// file they were read from (no pixels are decoded; the size is read from the PNG or JPEG header).
using System;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }
        public Color(int r, int g, int b) : this(unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b) { }
        public int ToArgb { get; }
        public static Color ParseColor(string colorString)
        {
            var s = (colorString ?? "").Trim().TrimStart('#');
            if (s.Length == 6) s = "FF" + s;
            // Only six or eight hex digits are accepted, with or without '#'; Android also takes
            // colour names such as "red" and requires the '#'.
            if (s.Length != 8) throw new ArgumentException("Unknown color " + colorString);
            return new Color(unchecked((int)Convert.ToUInt32(s, 16)));
        }
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public override string ToString() => "#" + ToArgb.ToString("X8");
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface DefaultBold { get; } = new Typeface();
        /// <summary>
        /// The style is ignored and the family is returned as is, unlike Android.
        /// </summary>
        public static Typeface Create(Typeface family, TypefaceStyle style) => family;
    }

    public class Bitmap : Java.Lang.Object, Android.OS.IParcelable
    {
        internal Bitmap(byte[] bytes, int width, int height) { Bytes = bytes; Width = width; Height = height; }
        public byte[] Bytes { get; }
        public int Width { get; }
        public int Height { get; }
        public int ByteCount => Bytes.Length;
        public enum CompressFormat { Jpeg, Png, Webp }
        public enum Config { Argb8888 }
        /// <summary>Writes the image file's bytes (the stand-in does not re-encode).</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream) { stream.Write(Bytes, 0, Bytes.Length); return true; }
        /// <summary>
        /// The original file bytes are kept, and only the reported size changes; Android produces
        /// new pixels at the requested size.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.Bytes, dstWidth, dstHeight);
        /// <summary>
        /// x and y are ignored, and no pixels are cut out; Android copies the given region.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height) => new Bitmap(src.Bytes, width, height);
        public void Recycle() { }
        public override string ToString() => Width + "x" + Height + ", " + Bytes.Length + " bytes";
    }

    public static class BitmapFactory
    {
        /// <summary>A bitmap of a PNG or JPEG file's bytes; null for anything else, as Android gives.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0) return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            return Size_Of(bytes, out int w, out int h) ? new Bitmap(bytes, w, h) : null;
        }
        public static Bitmap DecodeFile(string path) => File.Exists(path) ? DecodeByteArray(File.ReadAllBytes(path), 0, (int)new FileInfo(path).Length) : null;
        public static Bitmap DecodeStream(Stream stream) { var ms = new MemoryStream(); stream.CopyTo(ms); var b = ms.ToArray(); return DecodeByteArray(b, 0, b.Length); }
        /// <summary>An app drawable: a 1x1 PNG standing for it.</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => DecodeByteArray(One_Pixel_Png, 0, One_Pixel_Png.Length);

        internal static readonly byte[] One_Pixel_Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        static bool Size_Of(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { h = (b[i + 5] << 8) | b[i + 6]; w = (b[i + 7] << 8) | b[i + 8]; return true; }
                    i += 2 + len;
                }
                return true;
            }
            return false;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
        public override string ToString() => Color.ToString();
    }
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override string ToString() => Bitmap?.ToString() ?? "empty";
    }
}
