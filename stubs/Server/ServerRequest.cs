// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace StandIn.Server
{
    /// <summary>
    /// A request as the routes read it. The program joins query values without escaping, so they
    /// are only percent-decoded ('+' stays '+').
    /// </summary>
    public class ServerRequest
    {
        public string Method;
        public string Path;
        public string RawQuery = "";
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string ContentType = "";
        public string Authorization;
        public string RecentHeader;
        public byte[] Body = new byte[0];

        /// <summary>
        /// The body as text. A url-encoded post without any field (the program's PostWwwForm of a
        /// whole string) is decoded back to the text it was made from.
        /// </summary>
        public string BodyText
        {
            get
            {
                string text = Encoding.UTF8.GetString(Body);
                if (ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) && text.IndexOf('=') < 0)
                    return WebUtility.UrlDecode(text);
                return text;
            }
        }

        public static ServerRequest From(HttpListenerRequest request, byte[] body)
        {
            var r = new ServerRequest
            {
                Method = request.HttpMethod.ToUpperInvariant(),
                ContentType = request.ContentType ?? "",
                Authorization = request.Headers["Authorization"],
                RecentHeader = request.Headers["RecentLiftPlans"],
                Body = body
            };
            string raw = request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            r.Path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
            if (r.Path.Length > 1)
                r.Path = r.Path.TrimEnd('/');
            if (q >= 0)
            {
                r.RawQuery = raw.Substring(q + 1);
                foreach (string pair in r.RawQuery.Split('&'))
                {
                    if (pair.Length == 0)
                        continue;
                    int eq = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    if (!r.Query.ContainsKey(key))
                        r.Query[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            return r;
        }

        public string Arg(string key)
        {
            return Query.TryGetValue(key, out string value) ? value : "";
        }

        public bool HasArg(string key)
        {
            return Query.ContainsKey(key);
        }

        /// <summary>The user name of Basic credentials (ISO-8859-1, as the program encodes them); null without a name.</summary>
        public string BasicUser()
        {
            if (string.IsNullOrEmpty(Authorization) || !Authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string decoded;
            try
            {
                decoded = Encoding.Latin1.GetString(Convert.FromBase64String(Authorization.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            int colon = decoded.IndexOf(':');
            string name = colon < 0 ? decoded : decoded.Substring(0, colon);
            return name.Length == 0 ? null : name;
        }

        public string BasicPassword()
        {
            try
            {
                string decoded = Encoding.Latin1.GetString(Convert.FromBase64String(Authorization.Substring(6).Trim()));
                int colon = decoded.IndexOf(':');
                return colon < 0 ? "" : decoded.Substring(colon + 1);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// The fields of a url-encoded or multipart form body; empty when the body is no form.
        /// </summary>
        public Dictionary<string, byte[]> Form()
        {
            var fields = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            if (ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                string boundary = null;
                foreach (string part in ContentType.Split(';'))
                {
                    string p = part.Trim();
                    if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))
                        boundary = p.Substring(9).Trim('"');
                }
                if (boundary == null)
                    return fields;
                // Latin-1 maps each byte to one char, so the parts can be cut as text and turned back into bytes.
                string text = Encoding.Latin1.GetString(Body);
                foreach (string section in text.Split("--" + boundary))
                {
                    int headerEnd = section.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (headerEnd < 0)
                        continue;
                    string headers = section.Substring(0, headerEnd);
                    string content = section.Substring(headerEnd + 4);
                    if (content.EndsWith("\r\n", StringComparison.Ordinal))
                        content = content.Substring(0, content.Length - 2);
                    int nameAt = headers.IndexOf("name=\"", StringComparison.OrdinalIgnoreCase);
                    if (nameAt < 0)
                        continue;
                    nameAt += 6;
                    int nameEnd = headers.IndexOf('"', nameAt);
                    if (nameEnd < 0)
                        continue;
                    fields[headers.Substring(nameAt, nameEnd - nameAt)] = Encoding.Latin1.GetBytes(content);
                }
            }
            else if (ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string pair in Encoding.UTF8.GetString(Body).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq <= 0)
                        continue;
                    fields[WebUtility.UrlDecode(pair.Substring(0, eq))] = Encoding.UTF8.GetBytes(WebUtility.UrlDecode(pair.Substring(eq + 1)));
                }
            }
            return fields;
        }
    }
}
