// Stand-in for Android.Views (Mono.Android): the view tree. Views hold their state and raise their
// events when the phone taps them; the layout XML builds them (StandIn.Resources).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17 }

    public interface IViewParent { }

    public class ContextThemeWrapper : Android.Content.ContextWrapper { }
    public enum Keycode { Back = 4, Enter = 66 }
    public class KeyEvent : Java.Lang.Object { }

    public class View : Java.Lang.Object, IViewParent
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public Drawable Background { get; set; }
        /// <summary>
        /// Falls back to 48 and 360 when the layout parameters hold no positive size; Android
        /// reports the laid-out size in pixels, which is 0 before layout.
        /// </summary>
        public int Height => LayoutParameters?.Height > 0 ? LayoutParameters.Height : 48;
        public int Width => LayoutParameters?.Width > 0 ? LayoutParameters.Width : 360;
        public int MeasuredHeight => Height;
        public float Alpha { get; set; } = 1;
        public bool IsShown => Visibility == ViewStates.Visible && (Parent is not View p || p.IsShown);
        public virtual bool HasFocus { get; private set; }
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<TouchEventArgs> Touch;
        IOnClickListener click_listener;
        IOnTouchListener touch_listener;

        public class LongClickEventArgs : EventArgs { public bool Handled { get; set; } = true; }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class TouchEventArgs : EventArgs { public TouchEventArgs(MotionEvent e) { Event = e; } public MotionEvent Event { get; } public bool Handled { get; set; } = true; }
        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }

        public void SetOnClickListener(IOnClickListener l) => click_listener = l;
        public void SetOnTouchListener(IOnTouchListener l) => touch_listener = l;

        /// <summary>A tap of the phone: the view's own reaction, then its click listeners.</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            On_Tap();
            bool handled = Click != null || click_listener != null;
            Click?.Invoke(this, EventArgs.Empty);
            click_listener?.OnClick(this);
            return handled;
        }
        protected virtual void On_Tap() { }
        public bool Has_Click => Click != null || click_listener != null;

        /// <summary>
        /// The handler's Handled flag is not read; the result only says whether a handler exists.
        /// </summary>
        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs();
            LongClick?.Invoke(this, args);
            return LongClick != null;
        }

        /// <summary>A swipe or touch of the phone.</summary>
        public bool Dispatch_Touch(MotionEvent e)
        {
            Touch?.Invoke(this, new TouchEventArgs(e));
            return touch_listener?.OnTouch(this, e) ?? Touch != null;
        }

        public T FindViewById<T>(int id) where T : View => Find(id) as T;
        public View FindViewById(int id) => Find(id);
        public T FindViewWithTag<T>(Java.Lang.Object tag) where T : View => All().FirstOrDefault(v => Equals(v.Tag, tag)) as T;
        internal virtual View Find(int id) => Id == id && id != 0 ? this : null;
        /// <summary>This view and every view under it.</summary>
        public virtual IEnumerable<View> All() { yield return this; }

        /// <summary>
        /// Ignores Focusable and visibility and always returns true; Android returns false when the
        /// view cannot take focus.
        /// </summary>
        public bool RequestFocus()
        {
            var root = this; while (root.Parent is View p) root = p;
            foreach (var v in root.All()) if (v.HasFocus && v != this) { v.HasFocus = false; v.FocusChange?.Invoke(v, new FocusChangeEventArgs(false)); }
            if (!HasFocus) { HasFocus = true; FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); }
            return true;
        }
        public void ClearFocus() { if (HasFocus) { HasFocus = false; FocusChange?.Invoke(this, new FocusChangeEventArgs(false)); } }

        public void SetTag(int key, Java.Lang.Object tag) => tags[key] = tag;
        public Java.Lang.Object GetTag(int key) => tags.TryGetValue(key, out var t) ? t : null;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new Resource_Drawable(resid);
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        /// <summary>
        /// Keeps only top and bottom; left and right are dropped.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { PaddingTop = top; PaddingBottom = bottom; }
        public int PaddingTop { get; private set; }
        public int PaddingBottom { get; private set; }
        public float Rotation { get; set; }
        public bool NestedScrollingEnabled { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public void DestroyDrawingCache() { }
        public void StartAnimation(Android.Views.Animations.Animation animation) { }
        public void ClearAnimation() { }
        public void RequestLayout() { }
        public void Invalidate() { }
        public bool Post(Action action) { StandIn.Phone.Post(action); return true; }
        public bool PostDelayed(Action action, long ms) { StandIn.Phone.Post_Delayed(action, ms); return true; }
        public void Measure(int w, int h) { }
        /// <summary>
        /// Returns the size alone, dropping the mode that Android packs into the top two bits.
        /// </summary>
        public static class MeasureSpec { public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size; }

        /// <summary>Reads the layout XML's attributes that hold state.</summary>
        public virtual void Apply_Attributes(IDictionary<string, string> a)
        {
            if (a.TryGetValue("visibility", out var v)) Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (a.TryGetValue("enabled", out var e)) Enabled = e != "false";
        }

        /// <summary>What the phone's show command prints for this view.</summary>
        public virtual string Describe() => "";
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

    internal class Resource_Drawable : Drawable
    {
        public Resource_Drawable(int id) { Id = id; }
        public int Id { get; }
        public override string ToString() => StandIn.Resources.Name_Of(Id) ?? Id.ToString();
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        protected readonly List<View> children = new List<View>();
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public virtual void AddView(View child)
        {
            // A child that already has a parent is moved here; Android throws
            // IllegalStateException instead.
            if (child.Parent is ViewGroup old) old.RemoveView(child);
            children.Add(child); child.Parent = this;
        }
        public void AddView(View child, LayoutParams p) { child.LayoutParameters = p; AddView(child); }
        /// <summary>
        /// An index past the end is clamped to the end, where Android throws
        /// IndexOutOfBoundsException; a child that has a parent is not detached from it here.
        /// </summary>
        public void AddView(View child, int index) { children.Insert(Math.Min(index < 0 ? children.Count : index, children.Count), child); child.Parent = this; }
        public void RemoveView(View child) { children.Remove(child); child.Parent = null; }
        public void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        public override IEnumerable<View> All() => base.All().Concat(children.SelectMany(c => c.All()));
        public IEnumerable<View> Children => children;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => StandIn.Resources.Inflate(context, resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => StandIn.Resources.Inflate(context, resource, root, attachToRoot);
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; }
        public MotionEventActions Action { get; }
        public float X { get; }
        public float Y { get; }
        public float GetX() => X;
        public float GetY() => Y;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
        readonly IOnGestureListener listener;
        MotionEvent down;
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        /// <summary>A down then an up: a fling when the finger moved, else a tap.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) { down = e; return listener.OnDown(e); }
            if (e.Action == MotionEventActions.Up && down != null)
            {
                var d = down; down = null;
                if (Math.Abs(e.X - d.X) > 50 || Math.Abs(e.Y - d.Y) > 50) return listener.OnFling(d, e, (e.X - d.X) * 10, (e.Y - d.Y) * 10);
                return listener.OnSingleTapUp(e);
            }
            return false;
        }
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// These window calls do nothing, so no flags, colours, layout or background take effect.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetStatusBarColor(Color color) { }
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetBackgroundDrawableResource(int id) { }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View DecorView { get; set; }
    }
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams { public WindowManagerLayoutParams() : base(-1, -1) { } public GravityFlags Gravity { get; set; } }

    [Flags] public enum SoftInput { StateHidden = 2, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32 }
    [Flags] public enum WindowManagerFlags { Fullscreen = 1024, KeepScreenOn = 128, Secure = 8192, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = -2147483648 }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public int RepeatCount { get; set; }
        public void SetAnimationListener(IAnimationListener l) { }
        public interface IAnimationListener { }
    }
    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored and a blank animation is returned.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Always reports success; no keyboard is shown or hidden.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder token, HideSoftInputFlags flags) => true;
        public void ToggleSoftInput(ShowFlags show, HideSoftInputFlags hide) { }
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
    }
}
