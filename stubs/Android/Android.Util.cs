// Stand-in for Android.Util (Mono.Android): the log writes to standard error; a phone-sized screen.
namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Returns 0, where Android returns the number of bytes written; the lines go to standard
        /// error.
        /// </summary>
        public static int Info(string tag, string msg) { System.Console.Error.WriteLine("I/" + tag + ": " + msg); return 0; }
        public static int Debug(string tag, string msg) { System.Console.Error.WriteLine("D/" + tag + ": " + msg); return 0; }
        public static int Error(string tag, string msg) { System.Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
        public static int Warn(string tag, string msg) { System.Console.Error.WriteLine("W/" + tag + ": " + msg); return 0; }
    }
    public class DisplayMetrics : Java.Lang.Object
    {
        public int HeightPixels { get; } = 1920;
        public int WidthPixels { get; } = 1080;
        public float Density { get; } = 3f;
    }
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }
    public interface IAttributeSet { }
}
