// Stand-in for UnityEngine.WWW (Unity engine, legacy web access): a request started at construction on the same
// real HTTP as UnityWebRequest; a coroutine yielding it waits until it is done.
using System;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;

        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting { get { return !m_Request.isDone; } }

        public bool isDone { get { return m_Request.isDone; } }

        // null on success; "404 Not Found" style for an HTTP error, as the legacy class reports it.
        public string error
        {
            get
            {
                if (!m_Request.isDone) return null;
                if (m_Request.result == UnityWebRequest.Result.ProtocolError)
                {
                    string e = m_Request.error ?? "";
                    return e.StartsWith("HTTP/1.1 ") ? e.Substring(9) : e;
                }
                return m_Request.result == UnityWebRequest.Result.Success ? null : m_Request.error;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (!m_Request.isDone) return new byte[0];
                byte[] d = m_Request.downloadHandler.data;
                return d ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                if (!m_Request.isDone) return "";
                return Encoding.UTF8.GetString(bytes);
            }
        }

        // A new texture of the downloaded image each time it is read.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            if (!m_Request.isDone) return;
            if (!texture.LoadImage(bytes)) Debug.LogError("You are trying to load data from a www stream which can not be converted to a texture.");
        }

        public void Dispose() { m_Request.Dispose(); }
    }
}
