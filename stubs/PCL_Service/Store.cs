// Stand-in only: the service's records, by kind (the business object a Set_* call writes), saved to
// one JSON file after each change so that a restart keeps them. A new store starts from seed.json's
// records; seed.json's "masters" are the service's own lists that no screen of the app sets. The
// photos the app sends are kept as files in a folder beside that file (<store name>-photos).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace PCL_Service
{
    public sealed class Store
    {
        readonly string file;
        readonly JsonObject data;
        public JsonObject Seed { get; }

        public Store(string file, string seed_file)
        {
            this.file = file;
            Seed = File.Exists(seed_file) ? JsonNode.Parse(File.ReadAllText(seed_file)).AsObject() : new JsonObject();
            if (File.Exists(file)) data = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            else
            {
                data = new JsonObject { ["kinds"] = Seed["records"]?.DeepClone() ?? new JsonObject(), ["counters"] = new JsonObject() };
                Save();
            }
        }

        JsonObject Kinds => data["kinds"].AsObject();

        /// <summary>The records of a kind (a live list: change it, then Save).</summary>
        public JsonArray Of(string kind)
        {
            if (Kinds[kind] is JsonArray a) return a;
            var made = new JsonArray();
            Kinds[kind] = made;
            return made;
        }

        public IEnumerable<JsonObject> Records(string kind) => Of(kind).OfType<JsonObject>();

        /// <summary>The next number of a kind's running count (1, 2, ...), past any number its records already use.</summary>
        public int Next_Number(string kind)
        {
            var counters = data["counters"].AsObject();
            int next = (counters[kind]?.GetValue<int>() ?? 0) + 1;
            counters[kind] = next;
            return next;
        }

        /// <summary>A seed master list (seed.json "masters"), as Master_BO objects.</summary>
        public IEnumerable<JsonObject> Master(string name) => (Seed["masters"]?[name] as JsonArray)?.OfType<JsonObject>().Select(o => o.DeepClone().AsObject()) ?? Enumerable.Empty<JsonObject>();

        /// <summary>The folder of the photos the app sent, beside the store file: each kept under the path of the address the app reads it from.</summary>
        public string Photo_Folder => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + "-photos");

        /// <summary>
        /// Keeps the picture sent (the app's byte array) as the file at each path, {0} standing for the
        /// result's reference number, when the call succeeded and sent one; returns the result.
        /// </summary>
        public JsonObject Keep_Photo(JsonObject result, JsonNode picture, params string[] paths)
        {
            if (result?["_Result"]?.GetValue<bool>() == false || !(picture is JsonArray bytes) || bytes.Count == 0) return result;
            foreach (var p in paths)
            {
                string f = Path.Combine(Photo_Folder, string.Format(CultureInfo.InvariantCulture, p, result?.Str("_Ref_No")));
                Directory.CreateDirectory(Path.GetDirectoryName(f));
                File.WriteAllBytes(f, Json.Bytes(bytes));
            }
            return result;
        }

        /// <summary>Removes the photo files at the paths (a photo the app deleted).</summary>
        public void Drop_Photo(params string[] paths)
        {
            foreach (var p in paths) File.Delete(Path.Combine(Photo_Folder, p));
        }

        public void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            string tmp = file + ".tmp";
            File.WriteAllText(tmp, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, file, true);
        }
    }

    /// <summary>Reading the app's JSON values, which are mostly strings.</summary>
    public static class Json
    {
        public static string Str(this JsonNode o, string name)
        {
            var v = o?[name];
            if (v == null) return null;
            if (v is JsonValue jv)
            {
                if (jv.TryGetValue(out string s)) return s;
                return jv.ToJsonString().Trim('"');
            }
            return v.ToJsonString();
        }

        /// <summary>The app's byte array (a JSON array of numbers) as bytes.</summary>
        public static byte[] Bytes(JsonArray a) => a.Select(b => (byte)b.GetValue<int>()).ToArray();

        /// <summary>True when the value is filled in as a filter: not null, empty or "0".</summary>
        public static bool Filled(string s) => !string.IsNullOrWhiteSpace(s) && s.Trim() != "0";

        public static int Int(this JsonNode o, string name) => int.TryParse(o.Str(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;

        public static decimal Dec(this JsonNode o, string name) => decimal.TryParse(o.Str(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

        /// <summary>A date written as yyyy-MM-dd (with or without a time), or null.</summary>
        public static DateTime? Date(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            string[] formats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd hh:mm:ss tt", "dd-MM-yyyy", "dd/MM/yyyy", "MM/dd/yyyy", "yyyy/MM/dd" };
            if (DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d.Date;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d.Date;
            if (s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d.Date;
            return null;
        }

        /// <summary>The rows of the app's XML tables (&lt;root&gt;&lt;a&gt;&lt;_col&gt;value&lt;/_col&gt;...&lt;/a&gt;...&lt;/root&gt;).</summary>
        public static List<Dictionary<string, string>> Xml_Rows(string xml)
        {
            var rows = new List<Dictionary<string, string>>();
            if (string.IsNullOrWhiteSpace(xml)) return rows;
            try
            {
                foreach (var row in XDocument.Parse(xml).Root.Elements())
                    rows.Add(row.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value));
            }
            catch (System.Xml.XmlException) { }
            return rows;
        }
    }
}
