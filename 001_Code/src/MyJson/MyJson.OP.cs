/*
 * Parses a JSON string by skipping leading spaces, tabs and line breaks, choosing a node type from
 * the first other character, setting seed to its index and letting that node scan on; empty or
 * all-whitespace input gives null.
 */
namespace MyJson
{
    public class MyJson
    {
        internal static IJsonNode Scan(ScanObj scan)
        {
            for (var i = 0; i < scan.json.Length; i++)
            {
                var node = ScanFirst(scan.json[i]);
                if (node != null)
                {
                    scan.seed = i;
                    node.Scan(scan);
                    return node;
                }
            }
            return null;
        }

        public static IJsonNode Parse(string json)
        {
            return Scan(new ScanObj() { json = json, seed = 0, });
        }

        internal static IJsonNode ScanFirst(char c)
        {
            if (c == ' ' || c == '\n' || c == '\r' || c == '\t') return null;
            if (c == '{') return new JsonNode_Object();
            if (c == '[') return new JsonNode_Array();
            if (c == '"') return new JsonNode_ValueString();
            // Any other first character, letters included, yields a number node.
            return new JsonNode_ValueNumber();
        }
    }

    public class ScanObj
    {
        public string json;
        public int seed;
    }
}
