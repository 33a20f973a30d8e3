// Stand-in only: the phone's command loop. It starts the app's launcher activity (or, with the start
// command, any screen) and acts on the screen as a user would: show, type, tap, pick, check, scroll,
// date, answer, back, menu, gps, photo, start, wait, quit. Tests drive this class in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn.Device
{
    public class Phone_Device
    {
        public Phone_Device(string folder)
        {
            Phone.Reset();
            Phone_Picks.Reset();
            Phone_Storage.Use_Folder(folder);
            Phone.Load_App(typeof(ERP.Resource).Assembly);
            Phone.Take_UI_Thread();
        }

        public Activity Screen => Phone.Current;

        /// <summary>Starts the activity marked MainLauncher.</summary>
        public void Start_Launcher()
        {
            var launcher = Phone.Launcher_Activity() ?? throw new InvalidOperationException("No activity is marked MainLauncher.");
            Phone.Start(launcher);
        }

        /// <summary>Runs one command line; returns what the phone printed for it.</summary>
        public string Run(string line)
        {
            int before;
            Phone.Take_UI_Thread();
            lock (Phone.Printed) before = Phone.Printed.Count;
            Trace("> " + line);
            try { Do(Split(line)); }
            catch (Command_Error e) { Phone.Print("? " + e.Message); }
            catch (Exception e) { Phone.Print("! app error: " + e.GetType().Name + ": " + e.Message); }
            Phone.Run_Until_Idle();
            string printed;
            lock (Phone.Printed) printed = string.Join("\n", Phone.Printed.Skip(before));
            Trace(printed);
            return printed;
        }

        /// <summary>With PHONE_TRACE set to a file, each command and what it printed is added to that file.</summary>
        static void Trace(string text)
        {
            string file = Environment.GetEnvironmentVariable("PHONE_TRACE");
            if (!string.IsNullOrEmpty(file) && text != "") File.AppendAllText(file, text + "\n");
        }

        public bool Quit { get; private set; }

        class Command_Error : Exception { public Command_Error(string m) : base(m) { } }

        static List<string> Split(string line)
        {
            var words = new List<string>();
            var sb = new StringBuilder(); bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (c == ' ' && !quoted) { if (sb.Length > 0 || any) words.Add(sb.ToString()); sb.Clear(); any = false; continue; }
                sb.Append(c);
            }
            if (sb.Length > 0 || any) words.Add(sb.ToString());
            return words;
        }

        void Do(List<string> w)
        {
            if (w.Count == 0 || w[0].StartsWith("#")) return;
            string cmd = w[0].ToLowerInvariant();
            switch (cmd)
            {
                case "show": Phone.Print(Show()); break;
                case "type":
                    Need(w, 2);
                    var field = Find<View>(w[1], w);
                    string text = string.Join(" ", w.Skip(2));
                    if (field is SearchView sv) sv.SetQuery(text, false);
                    else if (field is TextView tv) tv.Type_Text(text);
                    else throw new Command_Error(w[1] + " takes no text");
                    break;
                case "tap":
                    Need(w, 1);
                    var target = Find<View>(w[1], w);
                    if (target is ImageView && target.Parent is View && !target.Has_Click) target.PerformClick();
                    else if (!target.PerformClick() && !(target is CompoundButton)) Phone.Print("(nothing happens)");
                    break;
                case "check":
                    Need(w, 1);
                    var box = Find<CompoundButton>(w[1], w);
                    box.PerformClick();
                    break;
                case "pick":
                    Need(w, 2);
                    int n = Int(w[2]);
                    if (w[1] == "dialog")
                    {
                        if (!(Top_Dialog() is AlertDialog ad) || !ad.Pick_Item(n)) throw new Command_Error("no dialog item " + n);
                        break;
                    }
                    if (Find<View>(w[1], new List<string>(w)) is RatingBar stars) { stars.Rate(n); break; }
                    var list = Find<AdapterView>(w[1], w);
                    if (n < 0 || n >= list.Count) throw new Command_Error(w[1] + " has " + list.Count + " rows");
                    list.Pick(n);
                    break;
                case "scroll":
                    Need(w, 1);
                    var scrolled = Find<AbsListView>(w[1], w);
                    scrolled.Scroll_To_End();
                    break;
                case "date":
                    Need(w, 1);
                    var dialog = Top_Dialog();
                    if (dialog is DatePickerDialog dp) dp.Pick_Date(DateTime.ParseExact(w[1], "yyyy-MM-dd", CultureInfo.InvariantCulture));
                    else if (dialog is TimePickerDialog tp) { var t = TimeSpan.ParseExact(w[1], "h\\:mm", CultureInfo.InvariantCulture); tp.Pick_Time(t.Hours, t.Minutes); }
                    else throw new Command_Error("no date picker is open");
                    break;
                case "answer":
                    Need(w, 1);
                    if (!(Top_Dialog() is AlertDialog a) || !a.Answer(w[1].ToLowerInvariant())) throw new Command_Error("no dialog with a " + w[1] + " button");
                    break;
                case "back":
                    if (Phone_Picks.Cancel()) { Phone.Print("(the open camera or gallery request is cancelled)"); break; }
                    var top = Top_Dialog();
                    if (top != null) { if (top.Cancelable) top.Cancel(); else Phone.Print("(the dialog can't be cancelled)"); }
                    else if (Screen != null) Screen.OnBackPressed();
                    break;
                case "menu":
                    Need(w, 1);
                    // Every screen answers that it has no options menu, whatever name is given,
                    // whereas a phone's menu key opens the activity's options menu.
                    Phone.Print("(this screen has no options menu)");
                    break;
                case "gps":
                    Need(w, 2);
                    Phone.Position = new Android.Locations.Location("gps") { Latitude = Dbl(w[1]), Longitude = Dbl(w[2]) };
                    break;
                case "photo":
                    Need(w, 1);
                    if (!File.Exists(w[1])) throw new Command_Error("no file " + w[1]);
                    Phone_Picks.Photo(Path.GetFullPath(w[1]));
                    break;
                case "start":
                    Need(w, 1);
                    var type = Phone.Find_Activity(w[1]) ?? throw new Command_Error("no activity " + w[1]);
                    var intent = new Intent();
                    foreach (var kv in w.Skip(2)) Put_Extra(intent, kv);
                    Phone.Start(type, intent);
                    break;
                case "wait":
                    Need(w, 1);
                    Phone.Run_For(Int(w[1]));
                    break;
                case "quit": Quit = true; break;
                default: throw new Command_Error("unknown command " + w[0] + " (show, type, tap, pick, check, scroll, date, answer, back, menu, gps, photo, start, wait, quit)");
            }
        }

        /// <summary>KEY=VALUE puts a string; KEY:int=5, KEY:long=5 and KEY:bool=true put typed extras.</summary>
        static void Put_Extra(Intent intent, string kv)
        {
            int eq = kv.IndexOf('=');
            if (eq < 0) throw new Command_Error("extra " + kv + " is not KEY=VALUE");
            string key = kv.Substring(0, eq), value = kv.Substring(eq + 1);
            if (key.EndsWith(":int")) intent.PutExtra(key.Substring(0, key.Length - 4), Int(value));
            else if (key.EndsWith(":long")) intent.PutExtra(key.Substring(0, key.Length - 5), long.Parse(value, CultureInfo.InvariantCulture));
            else if (key.EndsWith(":bool")) intent.PutExtra(key.Substring(0, key.Length - 5), bool.Parse(value));
            else intent.PutExtra(key, value);
        }

        static void Need(List<string> w, int n) { if (w.Count <= n) throw new Command_Error(w[0] + " needs " + n + " argument(s)"); }
        static int Int(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : throw new Command_Error("not a number: " + s);
        static double Dbl(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : throw new Command_Error("not a number: " + s);

        public Dialog Top_Dialog() => Screen == null ? null : Phone.Dialogs_Of(Screen).LastOrDefault();

        /// <summary>
        /// The view with that id name (or number): in the open dialog first, then on the screen. "ID ROW CHILD"
        /// names the view CHILD of row ROW of the list ID, as its adapter draws it.
        /// </summary>
        T Find<T>(string id, List<string> words) where T : class
        {
            var roots = new List<View>();
            var d = Top_Dialog();
            if (d?.Content_View != null) roots.Add(d.Content_View);
            if (d == null && Screen?.Content_View != null) roots.Add(Screen.Content_View);
            View found = roots.Select(r => Find_In(r, id)).FirstOrDefault(v => v != null);
            if (found == null) throw new Command_Error("no view " + id + (d != null ? " in the open dialog" : " on this screen"));
            if (typeof(T) != typeof(AdapterView) && found is AdapterView list && words.Count > 3 && int.TryParse(words[2], out int row))
            {
                if (row < 0 || row >= list.Count) throw new Command_Error(id + " has " + list.Count + " rows");
                var row_view = list.Raw_Adapter.GetView(row, null, list);
                found = Find_In(row_view, words[3]) ?? throw new Command_Error("no view " + words[3] + " in row " + row);
                words.RemoveRange(2, 2);
            }
            return found as T ?? throw new Command_Error(id + " is a " + found.GetType().Name + ", not a " + typeof(T).Name);
        }

        static View Find_In(View root, string id)
        {
            int n = int.TryParse(id, out var num) ? num : Resources.Id_Of("id", id);
            return n == 0 ? null : root.FindViewById(n);
        }

        /// <summary>The screen: each view with an id (class, text and state), a list's rows, an open dialog.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            if (Screen == null) return "(no screen)";
            sb.Append("screen ").Append(Screen.GetType().Name).Append('\n');
            if (Screen.Content_View != null) Describe(Screen.Content_View, sb, "  ");
            foreach (var d in Phone.Dialogs_Of(Screen))
            {
                sb.Append("dialog: ").Append(d.Describe()).Append('\n');
                if (d.Content_View != null) Describe(d.Content_View, sb, "  ");
            }
            return sb.ToString().TrimEnd();
        }

        static void Describe(View v, StringBuilder sb, string indent)
        {
            if (v.Visibility != ViewStates.Visible) return;
            if (v.Id != 0)
            {
                string state = v.Describe();
                sb.Append(indent).Append(Resources.Id_Name(v.Id)).Append(" (").Append(v.GetType().Name).Append(')');
                if (!v.Enabled) sb.Append(" disabled");
                if (state != "") sb.Append(": ").Append(state);
                sb.Append('\n');
            }
            if (v is AdapterView list && !(v is Spinner))
            {
                var rows = list.Rows();
                sb.Append(indent).Append("  ").Append(rows.Count).Append(" rows\n");
                for (int i = 0; i < rows.Count; i++)
                    sb.Append(indent).Append("  [").Append(i).Append("] ").Append(Row_Text(rows[i])).Append('\n');
                return;
            }
            if (v is ViewGroup g) foreach (var c in g.Children) Describe(c, sb, indent);
        }

        /// <summary>A row as one line: the texts and states of its shown views.</summary>
        public static string Row_Text(View row) =>
            string.Join(" | ", row.All().Where(x => x.IsShown && (x is TextView || x is ImageView)).Select(x => x is CompoundButton cb ? (cb.Checked ? "[x] " : "[ ] ") + cb.Text : x is TextView t ? t.Text : x.Describe()).Where(s => s != "" && s != "(no image)"));
    }
}
