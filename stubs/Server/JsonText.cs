// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System.Text;

namespace StandIn.Server
{
    /// <summary>
    /// Writes JSON string literals the way the program reads them back: quotes as \", line breaks
    /// as \r\n (a bare \n or \r too), other control characters as \uXXXX.
    /// </summary>
    public static class JsonText
    {
        public static string Quote(string value)
        {
            if (value == null)
                return "null";
            var sb = new StringBuilder(value.Length + 2);
            sb.Append('"');
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\r':
                        sb.Append("\\r\\n");
                        if (i + 1 < value.Length && value[i + 1] == '\n')
                            i++;
                        break;
                    case '\n': sb.Append("\\r\\n"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
            return sb.ToString();
        }

        public static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>A body made one line: line breaks between JSON tokens become spaces.</summary>
        public static string OneLine(string body)
        {
            return (body ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Trim();
        }
    }
}
