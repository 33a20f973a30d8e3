// Stand-in for Android.App (Mono.Android): activities on a back stack, dialogs, fragments and
// notifications. StartActivity creates the activity the Intent names and runs its lifecycle after the
// current handler returns, as Android does; an Intent for another app is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Application : ContextWrapper
    {
        static readonly Application app = new Application();
        /// <summary>The application's context: inflates, and shows what it is asked to, on the current screen.</summary>
        public static Context Context => StandIn.Phone.Current ?? (Context)app;
    }

    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public void Hide() => IsShowing = false;
        public void Show() => IsShowing = true;
        public string Title { get; set; }
        /// <summary>
        /// Does nothing in this stub; on Android it shows the Up arrow in the action bar.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool v) { }
    }

    public class Activity : ContextThemeWrapper
    {
        public Intent Intent { get; set; } = new Intent();
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();
        public FragmentManager FragmentManager { get; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public View Content_View { get; private set; }
        public override LayoutInflater LayoutInflater => new LayoutInflater(this);
        public Activity Caller { get; private set; }
        public int Request_Code { get; private set; } = -1;
        Result result_code = Result.Canceled;
        Intent result_data;
        internal bool Resumed;

        public Activity() { FragmentManager = new FragmentManager(this); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }

        public void SetContentView(int layoutResID) => Content_View = StandIn.Resources.Inflate(this, layoutResID, null, false);
        public void SetContentView(View view) => Content_View = view;
        public T FindViewById<T>(int id) where T : View => Content_View?.FindViewById<T>(id);
        public View FindViewById(int id) => Content_View?.FindViewById(id);
        public View CurrentFocus => Content_View?.All().FirstOrDefault(v => v.HasFocus);

        public override void StartActivity(Intent intent) => Launch(this, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartActivityForResult(Intent intent, int requestCode) => Launch(this, intent, requestCode);
        public void StartActivityForResult(Type type, int requestCode) => StartActivityForResult(new Intent(this, type), requestCode);

        /// <summary>After the current handler returns: the caller pauses, the new screen is created and resumed.</summary>
        public static void Launch(Activity caller, Intent intent, int requestCode)
        {
            if (intent.Component_Type == null)
            {
                StandIn.Phone.Print("intent for another app: " + intent);
                if (caller != null && requestCode >= 0) StandIn.Phone_Picks.Wait_For(caller, intent, requestCode);
                return;
            }
            StandIn.Phone.Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.Component_Type);
                activity.Intent = intent;
                activity.Caller = caller;
                activity.Request_Code = requestCode;
                var below = StandIn.Phone.Current;
                // The screen below is only paused here and never stopped; on Android, a screen
                // fully covered by a new opaque one also gets OnStop.
                if (below != null && below.Resumed) { below.Resumed = false; below.OnPause(); }
                StandIn.Phone.Back_Stack.Add(activity);
                activity.OnCreate(null);
                if (activity.IsFinishing) return;
                activity.OnStart();
                activity.Resumed = true;
                activity.OnResume();
                // In this stub, the other screens are finished only after the new one has resumed;
                // on Android, ClearTask (together with NewTask) clears the task before the new
                // activity is created.
                if (below != null && (intent.Flags & ActivityFlags.ClearTask) != 0)
                    foreach (var a in StandIn.Phone.Back_Stack.Where(a => a != activity).ToList()) a.Finish();
            });
        }

        public void SetResult(Result resultCode) { result_code = resultCode; }
        public void SetResult(Result resultCode, Intent data) { result_code = resultCode; result_data = data; }

        /// <summary>After the current handler returns: the screen goes, and the one below hears its result and resumes.</summary>
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            StandIn.Phone.Post(() =>
            {
                bool was_top = StandIn.Phone.Back_Stack.LastOrDefault() == this;
                if (Resumed) { Resumed = false; OnPause(); }
                OnStop();
                OnDestroy();
                IsDestroyed = true;
                StandIn.Phone.Back_Stack.Remove(this);
                StandIn.Phone.Open_Dialogs.RemoveAll(d => d.Owner == this);
                if (Caller != null && Request_Code >= 0 && !Caller.IsFinishing)
                    Caller.OnActivityResult(Request_Code, result_code, result_data);
                var top = StandIn.Phone.Back_Stack.LastOrDefault();
                if (was_top && top != null && !top.Resumed && !top.IsFinishing)
                {
                    top.OnRestart(); top.OnStart(); top.Resumed = true; top.OnResume();
                }
            });
        }
        /// <summary>Finishes this screen and those below it; a screen it has just started (above it) stays.</summary>
        public void FinishAffinity()
        {
            var stack = StandIn.Phone.Back_Stack.ToList();
            foreach (var a in stack.Take(stack.IndexOf(this) + 1)) a.Finish();
            Finish();
        }
        public void FinishAndRemoveTask() { foreach (var a in StandIn.Phone.Back_Stack.ToList()) a.Finish(); }
        /// <summary>
        /// This stub always prints and returns true, ignoring nonRoot; on Android, with nonRoot
        /// false, a screen that is not the root of its task is not moved and false is returned.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) { StandIn.Phone.Print("app moved to the background"); return true; }

        /// <summary>Delivers a result to this screen, for a pick that another app (camera, gallery) answered.</summary>
        public void Deliver_Result(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void RunOnUiThread(Action action)
        {
            if (StandIn.Phone.On_UI_Thread) action(); else StandIn.Phone.Post(action);
        }
        public void RunOnUiThread(Java.Lang.IRunnable r) => RunOnUiThread(r.Run);

        /// <summary>
        /// This stub grants every permission without asking, once the current handler returns; on
        /// Android the user is asked and may deny it.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            StandIn.Phone.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
        /// <summary>
        /// Always false in this stub; on Android it can be true once the user has denied the
        /// permission before.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public void OverridePendingTransition(int enter, int exit) { }
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Empty in this stub; on Android the activity is destroyed and created again.
        /// </summary>
        public void Recreate() { }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public string Tag { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        /// <summary>
        /// Creates and shows the dialog at once; on Android, Show commits a fragment transaction
        /// and OnCreateDialog runs later.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Owner; Tag = tag;
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            Dialog?.Show();
        }
        public void Dismiss() => Dialog?.Dismiss();
        public bool Cancelable { get; set; } = true;
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity owner) { Owner = owner; }
        internal Activity Owner { get; }
    }

    #region Dialogs
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; Owner = context as Activity ?? StandIn.Phone.Current; }
        public Dialog(Context context, int themeResId) : this(context) { }
        public Context Context { get; }
        public Activity Owner { get; }
        public View Content_View { get; protected set; }
        public string Title_Text { get; protected set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public Window Window { get; } = new Window();
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetContentView(int layoutResID) => Content_View = StandIn.Resources.Inflate(Context, layoutResID, null, false);
        public void SetContentView(View view) => Content_View = view;
        public T FindViewById<T>(int id) where T : View => Content_View?.FindViewById<T>(id);
        public void SetTitle(string title) => Title_Text = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool flag) { }
        public void RequestWindowFeature(int feature) { }

        /// <summary>A dialog is printed when shown, and stays open until the phone answers it.</summary>
        public virtual void Show()
        {
            On_UI(() =>
            {
                lock (StandIn.Phone.Open_Dialogs)
                {
                    StandIn.Phone.Open_Dialogs.Remove(this);
                    StandIn.Phone.Open_Dialogs.Add(this);
                }
                IsShowing = true;
                StandIn.Phone.Print("dialog: " + Describe());
            });
        }
        public void Hide() => On_UI(() => IsShowing = false);
        public virtual void Dismiss() => On_UI(() =>
        {
            bool was = StandIn.Phone.Open_Dialogs.Contains(this);
            IsShowing = false;
            lock (StandIn.Phone.Open_Dialogs) StandIn.Phone.Open_Dialogs.Remove(this);
            if (was) DismissEvent?.Invoke(this, EventArgs.Empty);
        });
        public void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        static void On_UI(Action a) { if (StandIn.Phone.On_UI_Thread) a(); else StandIn.Phone.Post(a); }

        /// <summary>One line: the title, the message and the texts of the dialog's view.</summary>
        public virtual string Describe()
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(Title_Text)) parts.Add(Title_Text);
            if (Content_View != null) parts.AddRange(Content_View.All().Where(v => v.IsShown).OfType<TextView>().Where(t => !(t is EditText) && !(t is Button) && t.Text != "").Select(t => t.Text));
            return string.Join(" | ", parts);
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class AlertDialog : Dialog
    {
        internal AlertDialog(Context context) : base(context) { }
        internal string Message;
        internal readonly Dictionary<string, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<string, (string, EventHandler<DialogClickEventArgs>)>();
        internal string[] Items;
        internal EventHandler<DialogClickEventArgs> Item_Handler;
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => Content_View = view;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons["positive"] = (text, handler);

        /// <summary>The phone's answer: positive, negative or neutral.</summary>
        public bool Answer(string button)
        {
            if (!Buttons.TryGetValue(button, out var b)) return false;
            b.handler?.Invoke(this, new DialogClickEventArgs(button == "positive" ? -1 : button == "negative" ? -2 : -3));
            Dismiss();
            return true;
        }
        public bool Pick_Item(int which)
        {
            if (Items == null || which < 0 || which >= Items.Length) return false;
            Item_Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
            return true;
        }
        public override string Describe()
        {
            var parts = new List<string> { base.Describe() };
            if (!string.IsNullOrEmpty(Message)) parts.Add(Message);
            if (Items != null) parts.Add("items: " + string.Join(", ", Items.Select((t, i) => i + "=" + t)));
            if (Buttons.Count > 0) parts.Add("buttons: " + string.Join(", ", Buttons.Select(b => b.Key + "=" + b.Value.text)));
            return string.Join(" | ", parts.Where(p => p != ""));
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder(Context context, int themeResId) : this(context) { }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.Content_View = view; return this; }
            public Builder SetView(int layoutResId) { dialog.SetContentView(layoutResId); return this; }
            public Builder SetCancelable(bool flag) { dialog.SetCancelable(flag); return this; }
            public Builder SetIcon(int id) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["positive"] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["negative"] = (text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["neutral"] = (text, handler); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.Items = items; dialog.Item_Handler = handler; return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context) { }
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public int Progress { get; set; }
        public int Max { get; set; }
        public bool Indeterminate { get; set; }
        public void SetTitle_(string t) => Title_Text = t;
        public static ProgressDialog Show(Context context, string title, string message) { var p = new ProgressDialog(context); p.SetTitle(title); p.SetMessage(message); p.Show(); return p; }
        public override string Describe() => "progress: " + base.Describe();
    }

    public class DatePickerDialog : AlertDialog
    {
        public interface IOnDateSetListener { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
        readonly IOnDateSetListener listener;
        public DatePicker DatePicker { get; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public class DateSetEventArgs : EventArgs { public DateSetEventArgs(DateTime date) { Date = date; } public DateTime Date { get; } }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
        }
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int month, int dayOfMonth) : this(context, (IOnDateSetListener)null, year, month, dayOfMonth) { DateSet += callBack; }
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);
        /// <summary>The phone's date command: the date as the user picks it (month counted from 0, as on Android).</summary>
        public void Pick_Date(DateTime date)
        {
            DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            listener?.OnDateSet(DatePicker, date.Year, date.Month - 1, date.Day);
            DateSet?.Invoke(this, new DateSetEventArgs(date));
            Dismiss();
        }
        public override string Describe() => "date picker " + DatePicker.DateTime.ToString("yyyy-MM-dd");
    }

    public class TimePickerDialog : AlertDialog
    {
        public interface IOnTimeSetListener { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
        readonly IOnTimeSetListener listener;
        readonly TimePicker picker;
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            // is24HourView is ignored in this stub; on Android it chooses between the 24-hour and
            // the AM/PM display.
            this.listener = listener; picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
        }
        public void Pick_Time(int hour, int minute) { picker.Hour = hour; picker.Minute = minute; listener?.OnTimeSet(picker, hour, minute); Dismiss(); }
        public override string Describe() => "time picker " + picker.Hour.ToString("00") + ":" + picker.Minute.ToString("00");
    }
    #endregion

    #region Notifications
    public enum NotificationImportance { Default = 3, High = 4, Low = 2 }
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public string Description { get; set; }
    }
    public class Notification : Java.Lang.Object
    {
        public string Title, Text;
    }
    public class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) { }
        /// <summary>A notification is printed when posted.</summary>
        public void Notify(int id, Notification notification) => StandIn.Phone.Print("notification: " + notification.Title + " | " + notification.Text);
        /// <summary>
        /// Does nothing in this stub; on Android it removes the notification posted with that id.
        /// </summary>
        public void Cancel(int id) { }
    }
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, UpdateCurrent = 134217728, Immutable = 67108864, CancelCurrent = 268435456 }
    public class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; private set; }
        /// <summary>
        /// Ignores the request code and the flags and always makes a new object; on Android a
        /// matching PendingIntent can be reused, updated or cancelled according to the flags.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent };
    }
    #endregion
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute { public RegisterAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { public bool AllMembers { get; set; } }
}

namespace Android.Runtime
{
    public static class Extensions
    {
        public static T JavaCast<T>(this Java.Lang.Object instance) where T : class => instance as T;
    }
}
