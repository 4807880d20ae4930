// Stand-in for UnityEngine.Networking.DownloadHandlerTexture (Unity engine): decodes the body into a Texture2D
// (Texture2D.LoadImage: real PNG; a JPEG gives a blank texture of its size).
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;
        bool m_Decoded;

        public DownloadHandlerTexture() : this(true)
        {
        }

        public DownloadHandlerTexture(bool readable)
        {
        }

        // Decoded on first use, on the main thread, as engine objects are made there.
        public Texture2D texture
        {
            get
            {
                if (!m_Decoded && m_Data != null)
                {
                    m_Decoded = true;
                    Texture2D t = new Texture2D(2, 2);
                    if (t.LoadImage(m_Data)) m_Texture = t;
                }
                return m_Texture;
            }
        }

        internal override string ReceiveData(byte[] body, string contentType)
        {
            m_Data = body;
            return ImageData.IsImage(body) ? null : "Failed to decode the downloaded data as an image";
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture h = www != null ? www.downloadHandler as DownloadHandlerTexture : null;
            if (h == null || !www.isDone || www.result != UnityWebRequest.Result.Success)
            {
                if (www != null && www.error != null) Debug.LogError(www.error);
                return null;
            }
            return h.texture;
        }
    }
}
