// Stand-in for UnityEngine.Networking.UploadHandlerRaw (Unity engine): sends a byte array as the request body.
namespace UnityEngine.Networking
{
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            m_Data = data == null ? null : (byte[])data.Clone();
        }
    }
}
