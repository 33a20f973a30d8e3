// Stand-in only: the service's common work. Set_* calls insert, update or delete by the operation
// field the object carries (1 insert, 2 update, 3 delete) and give a new record its id; Get_* calls
// return the stored records that the request's company, key and date fields select; Report_* calls
// return a small file listing the records their filter selects: a PDF, or for a request that asks
// for Excel, a spreadsheet of tab-separated text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PCL_Service
{
    public static class Records
    {
        public static JsonObject Result(bool ok, string message, string ref_no = null) =>
            new JsonObject { ["_Result"] = ok, ["_Message"] = message, ["_Message_native"] = message, ["_Ref_No"] = ref_no, ["_General_No"] = ref_no };

        /// <summary>
        /// Insert (op 1) gives the record the next number of its kind as its id when it has none; update
        /// (2) replaces the record with that id; delete (3) removes it. The fields named in drop are not kept.
        /// </summary>
        public static JsonObject Set(Store s, string kind, JsonNode req, string id_field, string op_field, string prefix = "", params string[] drop)
        {
            var record = req.DeepClone().AsObject();
            foreach (var d in drop) record.Remove(d);
            int op = req.Int(op_field);
            string id = req.Str(id_field);
            var list = s.Of(kind);
            var old = s.Records(kind).FirstOrDefault(r => Json.Filled(id) && r.Str(id_field) == id);
            switch (op)
            {
                case 1:
                    if (!Json.Filled(id) || old != null)
                        do id = prefix + s.Next_Number(kind).ToString(CultureInfo.InvariantCulture);
                        while (s.Records(kind).Any(r => r.Str(id_field) == id));
                    record[id_field] = id;
                    list.Add(record);
                    s.Save();
                    return Result(true, "Information Saved Successfully.", id);
                case 2:
                    if (old == null) return Result(false, "No record found to update.", id);
                    list[list.IndexOf(old)] = record;
                    s.Save();
                    return Result(true, "Information Updated Successfully.", id);
                case 3:
                    if (old == null) return Result(false, "No record found to delete.", id);
                    list.Remove(old);
                    s.Save();
                    return Result(true, "Information Deleted Successfully.", id);
                default:
                    return Result(false, "Unknown operation " + op + ".");
            }
        }

        /// <summary>True when the request leaves the field out (empty or "0") or the record has the same value.</summary>
        public static bool Match(JsonNode record, JsonNode req, string req_field, string record_field = null)
        {
            string want = req.Str(req_field);
            return !Json.Filled(want) || string.Equals(record.Str(record_field ?? req_field)?.Trim(), want.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when the record's date lies in the request's from/to range (each end optional).</summary>
        public static bool In_Dates(JsonNode record, string date_field, JsonNode req, string from_field, string to_field)
        {
            var d = Json.Date(record.Str(date_field));
            var from = Json.Date(req.Str(from_field));
            var to = Json.Date(req.Str(to_field));
            if (d == null) return from == null && to == null;
            return (from == null || d >= from) && (to == null || d <= to);
        }

        public static JsonArray Array(IEnumerable<JsonObject> rows) => new JsonArray(rows.Select(r => (JsonNode)r.DeepClone()).ToArray());

        public static string Today => DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>A Report_BO whose file lists one line a record (the columns given, by field).</summary>
        public static JsonObject Report(JsonNode req, string title, IEnumerable<JsonObject> rows, params string[] columns)
        {
            var lines = new List<string>();
            int n = 0;
            foreach (var r in rows)
            {
                n++;
                lines.Add(n + ". " + string.Join("  ", columns.Select(c => r.Str(c)).Where(v => !string.IsNullOrEmpty(v))));
            }
            if (n == 0) lines.Add("No records.");
            return Report_Of(req, title, lines);
        }

        /// <summary>
        /// A Report_BO whose file is in the format the request's report format field asks for (the
        /// screens' format list: "1" PDF, "2" Excel): a PDF, or tab-separated text.
        /// </summary>
        public static JsonObject Report_Of(JsonNode req, string title, IEnumerable<string> lines)
        {
            string format = new[] { "_rpt_fmt", "_rpt_format", "_report_format", "_Report_Format" }.Select(f => req.Str(f)).FirstOrDefault(Json.Filled);
            var bytes = format == "2" ? Tsv(title, lines) : Pdf.Make(title, lines);
            return new JsonObject { ["_File_Byte"] = new JsonArray(bytes.Select(b => (JsonNode)(int)b).ToArray()), ["_res_status"] = true, ["_res_message"] = "" };
        }

        /// <summary>A spreadsheet as tab-separated text (UTF-8): the title, then a row a line, the parts set apart by two or more spaces in their own cells.</summary>
        static byte[] Tsv(string title, IEnumerable<string> lines) =>
            Encoding.UTF8.GetBytes(string.Join("\r\n", new[] { title, "" }.Concat(lines).Select(l => Regex.Replace(l, " {2,}", "\t"))) + "\r\n");
    }

    /// <summary>A plain PDF writer: pages of Helvetica text lines.</summary>
    public static class Pdf
    {
        public static byte[] Make(string title, IEnumerable<string> lines)
        {
            var all = new List<string> { title, "" };
            all.AddRange(lines);
            var pages = new List<List<string>>();
            for (int i = 0; i < all.Count; i += 48) pages.Add(all.Skip(i).Take(48).ToList());
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            foreach (var page in pages)
            {
                var text = new StringBuilder("BT /F1 10 Tf 40 800 Td 14 TL\n");
                foreach (var l in page) text.Append('(').Append(Escape(l)).Append(") Tj T*\n");
                text.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("0000000000")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else sb.Append(c < 256 ? c : '?');
            }
            return sb.ToString();
        }
    }
}
