// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): real HTTP through System.Net.Http.HttpClient
// (and file:// reads), run on a background task; SendWebRequest's operation is done when the task ends, so a
// coroutine waiting on it resumes frame by frame as in the engine. redirectLimit is honoured (0 = no redirect
// followed: a 3xx ends in "Redirect limit exceeded"), timeout in seconds (0 = none). PostWwwForm sends
// its string URL-encoded as a whole, as application/x-www-form-urlencoded, as the engine does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal const string kHttpVerbGET = "GET";
        internal const string kHttpVerbPOST = "POST";
        internal const string kHttpVerbDELETE = "DELETE";

        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        static readonly Dictionary<int, HttpClient> s_Clients = new Dictionary<int, HttpClient>();

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        UnityWebRequestAsyncOperation m_Operation;
        CancellationTokenSource m_Cancel;
        volatile bool m_Done;
        volatile bool m_Aborted;
        Result m_Result = Result.InProgress;
        string m_Error;
        long m_ResponseCode;
        bool m_Disposed;

        public UnityWebRequest(string url, string method) : this(url, method, null, null)
        {
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        /// <summary>
        /// Unlike Unity's, these setters do not refuse changes after sending; such changes have no
        /// effect, because SendWebRequest has already copied the values.
        /// </summary>
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int redirectLimit { get; set; } = 32;
        public int timeout { get; set; }

        public bool isDone { get { return m_Done; } }
        public Result result { get { return m_Done ? m_Result : Result.InProgress; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public long responseCode { get { return m_Done ? m_ResponseCode : 0; } }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        bool isModifiable { get { return m_Operation == null; } }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (value == null) throw new ArgumentException("Cannot set a Request header with a null");
            if (!isModifiable) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            m_RequestHeaders[name] = value;
        }

        // ---- sending ----

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Disposed) throw new ObjectDisposedException("UnityWebRequest");
            if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; create a new one.");
            m_Operation = new UnityWebRequestAsyncOperation(this);
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            string contentType = uploadHandler != null ? uploadHandler.contentType : null;
            Dictionary<string, string> headers = new Dictionary<string, string>(m_RequestHeaders, StringComparer.OrdinalIgnoreCase);
            string target = url, verb = string.IsNullOrEmpty(method) ? kHttpVerbGET : method;
            int redirects = redirectLimit;
            DownloadHandler handler = downloadHandler;
            CancellationToken token = m_Cancel.Token;
            Task.Run(() => Run(target, verb, body, contentType, headers, redirects, handler, token));
            return m_Operation;
        }

        static HttpClient ClientFor(int redirects)
        {
            int key = Math.Max(0, redirects);
            lock (s_Clients)
            {
                HttpClient c;
                if (!s_Clients.TryGetValue(key, out c))
                {
                    HttpClientHandler h = new HttpClientHandler();
                    h.AllowAutoRedirect = key > 0;
                    if (key > 0) h.MaxAutomaticRedirections = key;
                    h.UseCookies = false;
                    c = new HttpClient(h);
                    c.Timeout = Timeout.InfiniteTimeSpan;
                    s_Clients[key] = c;
                }
                return c;
            }
        }

        async Task Run(string target, string verb, byte[] body, string contentType, Dictionary<string, string> headers, int redirects, DownloadHandler handler, CancellationToken token)
        {
            try
            {
                Uri u;
                if (string.IsNullOrEmpty(target) || !Uri.TryCreate(target, UriKind.Absolute, out u))
                {
                    Finish(Result.ConnectionError, "Cannot resolve destination host", 0);
                    return;
                }
                if (u.IsFile)
                {
                    ReadFile(u.LocalPath, handler);
                    return;
                }
                using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(verb), u))
                {
                    if (body != null)
                    {
                        msg.Content = new ByteArrayContent(body);
                        if (!string.IsNullOrEmpty(contentType)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (msg.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            msg.Content.Headers.Remove(h.Key);
                            msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage resp = await ClientFor(redirects).SendAsync(msg, HttpCompletionOption.ResponseContentRead, token).ConfigureAwait(false))
                    {
                        byte[] data = await resp.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                        int code = (int)resp.StatusCode;
                        string type = resp.Content.Headers.ContentType != null ? resp.Content.Headers.ContentType.ToString() : null;
                        string handlerError = handler != null ? handler.Receive(data, type) : null;
                        if (code >= 300 && code < 400 && resp.Headers.Location != null)
                        {
                            Finish(Result.ConnectionError, "Redirect limit exceeded", code);
                        }
                        else if (code >= 400)
                        {
                            Finish(Result.ProtocolError, "HTTP/1.1 " + code + " " + resp.ReasonPhrase, code);
                        }
                        else if (handlerError != null)
                        {
                            Finish(Result.DataProcessingError, handlerError, code);
                        }
                        else
                        {
                            Finish(Result.Success, null, code);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Finish(Result.ConnectionError, m_Aborted ? "Request aborted" : "Request timeout", 0);
            }
            catch (HttpRequestException e)
            {
                Finish(Result.ConnectionError, e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host", 0);
            }
            catch (Exception e)
            {
                Finish(Result.ConnectionError, e.Message, 0);
            }
        }

        void ReadFile(string path, DownloadHandler handler)
        {
            if (!File.Exists(path))
            {
                Finish(Result.ConnectionError, "Cannot connect to destination host", 0);
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            string handlerError = handler != null ? handler.Receive(data, null) : null;
            if (handlerError != null) Finish(Result.DataProcessingError, handlerError, 200);
            else Finish(Result.Success, null, 200);
        }

        void Finish(Result r, string err, long code)
        {
            m_Result = r;
            m_Error = err;
            m_ResponseCode = code;
            m_Done = true;
        }

        /// <summary>
        /// Private in this stub, whereas Unity's Abort is public.
        /// </summary>
        void Abort()
        {
            if (m_Done || m_Cancel == null) return;
            m_Aborted = true;
            m_Cancel.Cancel();
        }

        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (!m_Done) Abort();
            if (downloadHandler != null) downloadHandler.Dispose();
            if (uploadHandler != null) uploadHandler.Dispose();
        }

        // ---- factories ----

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }

        public static UnityWebRequest PostWwwForm(string uri, string form)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (!string.IsNullOrEmpty(form))
            {
                UploadHandlerRaw up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWWForm.Escape(form)));
                up.contentType = "application/x-www-form-urlencoded";
                r.uploadHandler = up;
            }
            return r;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (formData != null)
            {
                byte[] data = formData.data;
                if (data.Length > 0)
                {
                    UploadHandlerRaw up = new UploadHandlerRaw(data);
                    string type;
                    // Only Content-Type is taken from the form's headers, whereas Unity sets every
                    // form header on the request.
                    up.contentType = formData.headers.TryGetValue("Content-Type", out type) ? type : "application/x-www-form-urlencoded";
                    r.uploadHandler = up;
                }
            }
            return r;
        }
    }
}
