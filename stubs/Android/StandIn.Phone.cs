// Stand-in only: the state of the phone that the stand-in Android platform runs the app on. It
// holds the app's assembly and resources, the back stack, the open dialogs, the UI thread's queue,
// and the lines the phone prints (toasts, dialogs, intents for other apps). stubs/Device drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Activity = Android.App.Activity;
using Android.App;

namespace StandIn
{
    public static class Phone
    {
        /// <summary>The app's assembly (its activities, its Resource class and its layouts).</summary>
        public static Assembly App { get; private set; }
        public static readonly List<Activity> Back_Stack = new List<Activity>();
        public static readonly List<Dialog> Open_Dialogs = new List<Dialog>();
        public static readonly List<string> Printed = new List<string>();
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Position set by the phone's gps command; null when the phone knows none.</summary>
        public static Android.Locations.Location Position;
        /// <summary>Image file named by the phone's photo command, for the next camera or gallery pick.</summary>
        public static string Photo_File;

        public static Activity Current => Back_Stack.LastOrDefault(a => !a.IsFinishing) ?? Back_Stack.LastOrDefault();

        public static void Load_App(Assembly app)
        {
            App = app;
            Resources.Load(app);
        }

        public static void Print(string line)
        {
            lock (Printed) Printed.Add(line);
            Output?.Invoke(line);
        }

        #region UI thread
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly List<(DateTime due, Action work)> delayed = new List<(DateTime, Action)>();
        static Thread ui_thread;
        static int async_operations, http_requests;
        static readonly Phone_Context context = new Phone_Context();

        /// <summary>Makes the calling thread the phone's UI thread.</summary>
        public static void Take_UI_Thread()
        {
            ui_thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
            Http_Watch.Start();
        }

        public static bool On_UI_Thread => Thread.CurrentThread == ui_thread;

        public static void Post(Action work) => queue.Add(work);

        public static void Post_Delayed(Action work, long ms)
        {
            lock (delayed) delayed.Add((DateTime.UtcNow.AddMilliseconds(ms), work));
        }

        static bool Run_One(int timeout_ms)
        {
            Action work = null;
            lock (delayed)
            {
                var due = delayed.Where(d => d.due <= DateTime.UtcNow).OrderBy(d => d.due).FirstOrDefault();
                if (due.work != null) { delayed.Remove(due); work = due.work; }
            }
            if (work == null && !queue.TryTake(out work, timeout_ms)) return false;
            try { work(); }
            catch (Exception ex) { Print("! app error: " + ex.GetType().Name + ": " + ex.Message); Debug.WriteLine(ex); }
            return true;
        }

        // The app's async work waiting on the camera or gallery waits for the user, not for the phone.
        static bool Busy =>
            (Volatile.Read(ref async_operations) > 0 && !Phone_Picks.Waiting_For_Media) || Volatile.Read(ref http_requests) > 0 ||
            Open_Dialogs.Any(d => d is ProgressDialog && d.IsShowing);

        /// <summary>
        /// Runs the UI thread's work until the app is idle: nothing queued, no request in flight, no
        /// progress dialog up and no delayed work due within a few seconds, for a quiet moment.
        /// </summary>
        public static void Run_Until_Idle(int limit_ms = 15000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(limit_ms);
            var quiet_since = DateTime.UtcNow;
            while (DateTime.UtcNow < until)
            {
                if (Run_One(20)) { quiet_since = DateTime.UtcNow; continue; }
                bool soon;
                lock (delayed) soon = delayed.Any(d => d.due <= DateTime.UtcNow.AddSeconds(3));
                if (Busy || soon) { quiet_since = DateTime.UtcNow; continue; }
                if ((DateTime.UtcNow - quiet_since).TotalMilliseconds >= 60) return;
            }
        }

        /// <summary>Runs the UI thread's work for the given time (the phone's wait command).</summary>
        public static void Run_For(int ms)
        {
            var until = DateTime.UtcNow.AddMilliseconds(ms);
            while (DateTime.UtcNow < until) Run_One(10);
            Run_Until_Idle();
        }

        /// <summary>Forgets the app's screens, dialogs and queued work (a new start of the phone).</summary>
        public static void Reset()
        {
            Back_Stack.Clear();
            Open_Dialogs.Clear();
            while (queue.TryTake(out _)) { }
            lock (delayed) delayed.Clear();
            lock (Printed) Printed.Clear();
            Position = null;
            Photo_File = null;
        }

        /// <summary>The UI thread's SynchronizationContext: awaits on it come back through the queue.</summary>
        sealed class Phone_Context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (On_UI_Thread) d(state);
                else { using var done = new ManualResetEventSlim(); queue.Add(() => { try { d(state); } finally { done.Set(); } }); done.Wait(); }
            }
            public override void OperationStarted() => Interlocked.Increment(ref async_operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref async_operations);
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Counts the app's HTTP requests in flight (through .NET's own diagnostic events).</summary>
        sealed class Http_Watch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static int started;
            public static void Start()
            {
                if (Interlocked.Exchange(ref started, 1) == 0) DiagnosticListener.AllListeners.Subscribe(new Http_Watch());
            }
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, (name, a, b) => name == "System.Net.Http.HttpRequestOut" || name.StartsWith("System.Net.Http.HttpRequestOut."));
            }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref http_requests);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref http_requests);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
        #endregion

        #region Screens
        /// <summary>Starts the app's activity of the given type, as the launcher or `am start` does.</summary>
        public static Activity Start(Type activity, Android.Content.Intent intent = null)
        {
            intent ??= new Android.Content.Intent();
            intent.Component_Type = activity;
            Activity.Launch(null, intent, -1);
            Run_Until_Idle();
            return Current;
        }

        public static Type Find_Activity(string name) =>
            App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public static Type Launcher_Activity() =>
            App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        public static IEnumerable<Dialog> Dialogs_Of(Activity a) => Open_Dialogs.Where(d => d.IsShowing && (d.Owner == a || d.Owner == null)).ToList();
        #endregion
    }
}
