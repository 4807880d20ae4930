// Stand-in for UnityEngine.Networking.DownloadHandler (Unity engine): what a web request does with the body it receives.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        protected byte[] m_Data;

        public virtual byte[] data { get { return m_Data ?? new byte[0]; } }

        public virtual string text
        {
            get
            {
                return Encoding.UTF8.GetString(data);
            }
        }

        // Takes the whole body on the request's thread; returns an error text when it can't be used.
        internal string Receive(byte[] body, string contentType)
        {
            return ReceiveData(body, contentType);
        }

        internal virtual string ReceiveData(byte[] body, string contentType)
        {
            m_Data = body;
            return null;
        }

        public virtual void Dispose()
        {
        }
    }
}
