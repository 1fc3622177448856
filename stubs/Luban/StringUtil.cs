// Stand-in for Luban.StringUtil (the Luban runtime library is not available here).
using System.Collections.Generic;
using System.Text;

namespace Luban
{
    public static class StringUtil
    {
        public static string CollectionToString<T>(IEnumerable<T> arr)
        {
            var sb = new StringBuilder();
            sb.Append('{');
            foreach (var e in arr)
            {
                sb.Append(e).Append(',');
            }
            sb.Append('}');
            return sb.ToString();
        }
    }
}
