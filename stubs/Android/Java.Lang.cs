// Stand-in for Java.Lang (Mono.Android): the base object of Android's types, which wraps a .NET
// value where the app stores one (a view's Tag, an adapter's item).
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        readonly object value;
        public Object() { }
        Object(object v) { value = v; }
        /// <summary>
        /// Always zero here, as this stub has no Java peer; Mono.Android gives the JNI handle of
        /// the wrapped Java object.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public static implicit operator Object(int v) => new Object(v);
        public static implicit operator Object(long v) => new Object(v);
        public static implicit operator Object(bool v) => new Object(v);
        public static implicit operator Object(double v) => new Object(v);
        public static implicit operator Object(string v) => v == null ? null : new Object(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.value);
        public static explicit operator long(Object o) => Convert.ToInt64(o.value);
        public static explicit operator bool(Object o) => Convert.ToBoolean(o.value);
        public static explicit operator string(Object o) => o?.ToString();

        public override string ToString() => value != null ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => value != null && obj is Object o ? Equals(value, o.value) : base.Equals(obj);
        public override int GetHashCode() => value?.GetHashCode() ?? base.GetHashCode();
        /// <summary>
        /// An empty body, unlike Mono.Android, which releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public interface IRunnable { void Run(); }
    public interface ICharSequence { }
    public class String : Object, ICharSequence
    {
        readonly string s;
        public String(string s) { this.s = s; }
        public override string ToString() => s;
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() => action();
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public static class Object_Extensions { }

    public class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
