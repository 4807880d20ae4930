// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System.Text;

namespace StandIn.Server
{
    /// <summary>
    /// A status, a content type and a body.
    /// </summary>
    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        /// <summary>200 with no body: an empty script, which the program runs as nothing.</summary>
        public static Reply Empty()
        {
            return new Reply();
        }

        public static Reply Json(string json)
        {
            return new Reply { ContentType = "application/json; charset=utf-8", Body = Encoding.UTF8.GetBytes(json) };
        }

        public static Reply Bytes(byte[] body, string contentType)
        {
            return new Reply { ContentType = contentType, Body = body };
        }

        public static Reply Code(int status)
        {
            return new Reply { Status = status };
        }
    }
}
