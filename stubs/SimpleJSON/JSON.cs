// Stand-in for SimpleJSON (the JSON library of the Luban config tables is not available here).
// A real JSON reader: it hands the text on to System.Text.Json and wraps the parsed values.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (var document = JsonDocument.Parse(aJSON))
            {
                return JSONNode.Wrap(document.RootElement.Clone());
            }
        }
    }
}
