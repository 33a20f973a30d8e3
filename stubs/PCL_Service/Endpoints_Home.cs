// Stand-in only: the home screen's calls: the company's theme (seed.json "themes", which no call sets).
using System.Linq;
using System.Text.Json.Nodes;

namespace PCL_Service
{
    public static class Endpoints_Home
    {
        [Endpoint("Get_Theme_Information")]
        static JsonNode Get_Theme_Information(Store s, JsonNode req) =>
            Records.Array((s.Seed["themes"] as JsonArray)?.OfType<JsonObject>().Where(t => Records.Match(t, req, "_c_code")) ?? Enumerable.Empty<JsonObject>());
    }
}
