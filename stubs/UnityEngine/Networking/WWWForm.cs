// Stand-in for UnityEngine.WWWForm (Unity engine): form fields for a POST. Text fields alone make an
// application/x-www-form-urlencoded body; once binary data is added the body is multipart/form-data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> m_Names = new List<string>();
        readonly List<byte[]> m_Values = new List<byte[]>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary;
        bool m_Multipart;

        public WWWForm()
        {
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            StringBuilder b = new StringBuilder();
            System.Random r = new System.Random();
            for (int i = 0; i < 40; i++) b.Append(chars[r.Next(chars.Length)]);
            m_Boundary = b.ToString();
        }

        public void AddField(string fieldName, string value)
        {
            AddEntry(fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\"");
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            AddEntry(fieldName, contents ?? new byte[0], string.IsNullOrEmpty(fileName) ? fieldName + ".dat" : fileName, mimeType ?? "application/octet-stream");
        }

        void AddEntry(string name, byte[] value, string fileName, string type)
        {
            m_Names.Add(name);
            m_Values.Add(value);
            m_FileNames.Add(fileName);
            m_Types.Add(type);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream s = new MemoryStream();
                if (m_Multipart)
                {
                    for (int i = 0; i < m_Names.Count; i++)
                    {
                        StringBuilder part = new StringBuilder();
                        part.Append("--").Append(m_Boundary).Append("\r\n");
                        if (m_FileNames[i] == null)
                        {
                            part.Append("Content-Type: ").Append(m_Types[i]).Append("\r\n");
                            part.Append("Content-disposition: form-data; name=\"").Append(m_Names[i]).Append("\"\r\n\r\n");
                        }
                        else
                        {
                            part.Append("Content-disposition: form-data; name=\"").Append(m_Names[i]).Append("\"; filename=\"").Append(m_FileNames[i]).Append("\"\r\n");
                            part.Append("Content-Type: ").Append(m_Types[i]).Append("\r\n\r\n");
                        }
                        Write(s, Encoding.UTF8.GetBytes(part.ToString()));
                        Write(s, m_Values[i]);
                        Write(s, Encoding.UTF8.GetBytes("\r\n"));
                    }
                    Write(s, Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
                }
                else
                {
                    for (int i = 0; i < m_Names.Count; i++)
                    {
                        string pair = (i > 0 ? "&" : "") + Escape(m_Names[i]) + "=" + Escape(Encoding.UTF8.GetString(m_Values[i]));
                        Write(s, Encoding.UTF8.GetBytes(pair));
                    }
                }
                return s.ToArray();
            }
        }

        static void Write(Stream s, byte[] b) { s.Write(b, 0, b.Length); }

        // URL-encoding of form data: unreserved characters stay, space becomes '+', the rest %XX of its UTF-8 bytes.
        internal static string Escape(string s)
        {
            StringBuilder b = new StringBuilder();
            foreach (byte c in Encoding.UTF8.GetBytes(s ?? ""))
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~') b.Append((char)c);
                else if (c == ' ') b.Append('+');
                else b.Append('%').Append(c.ToString("X2"));
            }
            return b.ToString();
        }
    }
}
