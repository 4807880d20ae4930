// Stand-in for UnityEngine.Networking.DownloadHandlerFile (Unity engine): writes the body to a file; the bytes
// themselves can't be read back through the handler, as in the engine.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;

        public DownloadHandlerFile(string path)
        {
            m_Path = path;
        }

        public override byte[] data { get { throw new NotSupportedException("Raw data access is not supported"); } }
        public override string text { get { throw new NotSupportedException("String access is not supported"); } }

        internal override string ReceiveData(byte[] body, string contentType)
        {
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(m_Path));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllBytes(m_Path, body ?? new byte[0]);
                return null;
            }
            catch (Exception e)
            {
                return "Failed to write to file " + m_Path + ": " + e.Message;
            }
        }
    }
}
