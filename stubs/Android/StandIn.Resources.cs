// Stand-in only: reads the app's resource ids (its Resource class, as aapt would make it) and builds
// view trees from its layout XML files (embedded in the app's assembly as layout/NAME.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace StandIn
{
    public static class Resources
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        // Ids are case-sensitive, as on Android (tv_CID and tv_cid are two ids); a name in another case
        // is found when no id has it exactly.
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.Ordinal);
        static readonly Dictionary<string, int> ids_any_case = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        static Assembly app;
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        /// <summary>The app's package name, from its manifest.</summary>
        public static string Package_Name { get; private set; } = "com.example.app";

        public static void Load(Assembly assembly)
        {
            app = assembly;
            using (var manifest = assembly.GetManifestResourceStream("AndroidManifest.xml"))
                if (manifest != null) Package_Name = (string)XDocument.Load(manifest).Root.Attribute("package") ?? Package_Name;
            names.Clear(); ids.Clear(); ids_any_case.Clear();
            var resource = assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null);
            if (resource == null) return;
            foreach (var kind in resource.GetNestedTypes())
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int value = (int)f.GetValue(null);
                    string key = kind.Name.ToLowerInvariant() + "/" + f.Name;
                    names[value] = key;
                    ids[key] = value;
                    ids_any_case.TryAdd(key, value);
                }
        }

        /// <summary>"layout/name", "id/name" ... for an id, or null.</summary>
        public static string Name_Of(int id) => names.TryGetValue(id, out var n) ? n : Android_Resource_Name(id);

        public static int Id_Of(string kind, string name) =>
            ids.TryGetValue(kind + "/" + name, out var v) || ids_any_case.TryGetValue(kind + "/" + name, out v) ? v : Android_Resource_Id(kind, name);

        /// <summary>The short name of a view id ("btn_send"), or the number when it has none.</summary>
        public static string Id_Name(int id)
        {
            var n = Name_Of(id);
            return n != null && n.StartsWith("id/") ? n.Substring(3) : id.ToString();
        }

        #region Android's own resources (Android.Resource.*)
        static readonly string[] android_layouts = { "simple_list_item_1", "simple_spinner_item", "simple_spinner_dropdown_item", "simple_dropdown_item_1line", "simple_list_item_checked", "select_dialog_item" };
        static string Android_Resource_Name(int id)
        {
            if (id >= 0x01090000 && id < 0x01090000 + android_layouts.Length) return "layout/" + android_layouts[id - 0x01090000];
            if (id == 0x01020014) return "id/text1";
            return null;
        }
        static int Android_Resource_Id(string kind, string name)
        {
            if (kind == "layout") { int i = Array.IndexOf(android_layouts, name); if (i >= 0) return 0x01090000 + i; }
            if (kind == "id" && name == "text1") return 0x01020014;
            return 0;
        }
        #endregion

        #region Layouts
        public static XElement Layout_Xml(int layout_id)
        {
            var name = Name_Of(layout_id);
            if (name == null || !name.StartsWith("layout/")) throw new Android.Content.Res.Resources.NotFoundException("layout " + layout_id);
            string file = name.Substring(7);
            if (Array.IndexOf(android_layouts, file) >= 0)
                return new XElement("TextView", new XAttribute(android + "id", "@android:id/text1"));
            using var s = app.GetManifestResourceStream("layout/" + file + ".xml")
                ?? app.GetManifestResourceNames().Where(r => string.Equals(r, "layout/" + file + ".xml", StringComparison.OrdinalIgnoreCase)).Select(app.GetManifestResourceStream).FirstOrDefault();
            if (s == null) throw new Android.Content.Res.Resources.NotFoundException("layout/" + file + ".xml");
            return XDocument.Load(s).Root;
        }

        /// <summary>Builds the view tree of a layout; with a root given, the tree's top is added to it.</summary>
        public static View Inflate(Context context, int layout_id, ViewGroup root, bool attach)
        {
            var top = Build(context, Layout_Xml(layout_id));
            if (root != null && attach) { root.AddView(top); return root; }
            return top;
        }

        static View Build(Context context, XElement e)
        {
            if (e.Name.LocalName == "merge" || e.Name.LocalName == "include")
            {
                var layout = (string)e.Attribute("layout");
                if (layout != null) return Build(context, Layout_Xml(Id_Of("layout", layout.Substring(layout.IndexOf('/') + 1))));
            }
            var view = Create_View(context, e.Name.LocalName);
            var id = (string)e.Attribute(android + "id");
            if (id != null)
            {
                var short_name = id.Substring(id.IndexOf('/') + 1);
                view.Id = id.StartsWith("@android:") ? Android_Resource_Id("id", short_name) : Id_Of("id", short_name);
            }
            view.Apply_Attributes(e.Attributes().Where(a => a.Name.Namespace == android).ToDictionary(a => a.Name.LocalName, a => a.Value));
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(context, child));
            return view;
        }

        static readonly Dictionary<string, Type> view_types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        static View Create_View(Context context, string element)
        {
            string simple = element.Substring(element.LastIndexOf('.') + 1);
            if (!view_types.TryGetValue(simple, out var type))
            {
                type = typeof(View).Assembly.GetTypes().Concat(app?.GetTypes() ?? Type.EmptyTypes)
                    .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(t.Name, simple, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("No view class " + element);
                view_types[simple] = type;
            }
            return (View)Activator.CreateInstance(type, context);
        }
        #endregion
    }
}
