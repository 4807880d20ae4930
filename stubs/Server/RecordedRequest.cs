// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
namespace StandIn.Server
{
    /// <summary>
    /// One request as it arrived (User is the Basic name, or null).
    /// </summary>
    public class RecordedRequest
    {
        public string Method;
        public string Path;
        public string Query;
        public string User;
        public string Body;

        public override string ToString()
        {
            return Method + " " + Path + (string.IsNullOrEmpty(Query) ? "" : "?" + Query);
        }
    }
}
