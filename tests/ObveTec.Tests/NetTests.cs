/*
 * Tests HttpWeb against an HttpListener on a free loopback port. The constructor starts the
 * listener and runs Serve on a background task. Serve answers one request at a time and records
 * the last request's headers, body and content length in fields. The tests read those fields after
 * their synchronous call returns. Every response carries an X-Test header, "/missing" gets a 404
 * with its own body, and "/cookie" sets a session cookie. Dispose closes the listener, and that
 * ends the Serve loop.
 */
using System.Collections.Specialized;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using ObveTec.Net;

namespace ObveTec.Tests
{
    /// <summary>
    /// Talks to an HttpListener that the test starts on 127.0.0.1 and stops.
    /// </summary>
    public class NetTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;
        /// <summary>
        /// These three fields are written on the Serve task and read by the test once its request
        /// has completed.
        /// </summary>
        private NameValueCollection lastHeaders;
        private string lastBody;
        private long lastLength;

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port, and stopping the listener releases it
        /// again. The refused-connection test also relies on nothing listening there afterwards.
        /// </summary>
        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public NetTests()
        {
            url = $"http://127.0.0.1:{FreePort()}/";
            listener.Prefixes.Add(url);
            listener.Start();
            // GetContext blocks, so the serving loop runs on its own task and the constructor can
            // return.
            Task.Run(Serve);
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContext throws, and returning here ends the
                // task.
                try { context = listener.GetContext(); } catch { return; }
                var request = context.Request;
                lastHeaders = request.Headers;
                lastLength = request.ContentLength64;
                // The body is read in full before the response is sent, so lastBody is complete
                // when the client sees the reply.
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) lastBody = reader.ReadToEnd();
                var response = context.Response;
                string body = "hello";
                response.Headers["X-Test"] = "yes";
                if (request.Url.AbsolutePath == "/missing")
                {
                    response.StatusCode = 404;
                    body = "not here";
                }
                else if (request.Url.AbsolutePath == "/cookie")
                {
                    response.Headers.Add("Set-Cookie", "session=abc; Path=/");
                }
                var bytes = Encoding.UTF8.GetBytes(body);
                // HEAD requests get the headers and status only, with no body written.
                if (request.HttpMethod != "HEAD") response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends it and frees the context for the next iteration.
                response.Close();
            }
        }

        [Fact]
        public void GetResponseReturnsTheCodeAndTheBody()
        {
            var web = new HttpWeb();
            // The status code is the return value, and the body comes back through the out
            // parameter.
            Assert.Equal(200, web.GetResponse(out var body, url + "page"));
            Assert.Equal("hello", body);
            // A 404 still gives its code and body rather than throwing.
            Assert.Equal(404, web.GetResponse(out body, url + "missing"));
            Assert.Equal("not here", body);
        }

        [Fact]
        public void GetResponseReportsARefusedConnection()
        {
            // The port was just released and nothing listens on it, so the connection is refused.
            int code = new HttpWeb().GetResponse(out var message, $"http://127.0.0.1:{FreePort()}/");
            // For a failed connection, the returned code is the integer value of
            // WebExceptionStatus.ConnectFailure, and the message explains the failure.
            Assert.Equal((int)WebExceptionStatus.ConnectFailure, code);
            Assert.False(string.IsNullOrEmpty(message));
        }

        [Fact]
        public void GetPostResponseSendsTheBodyWithItsUtf8Length()
        {
            var web = new HttpWeb();
            var request = web.CreateRequest(url + "post");
            request.Method = "POST";
            request.ContentType = "text/plain; charset=utf-8";
            // "zażółć" is 6 characters but 10 UTF-8 bytes (z and a take 1 byte each, ż, ó, ł and ć
            // take 2). The check on lastLength proves that the byte count is sent, not the
            // character count.
            Assert.Equal(200, web.GetPOSTResponse(out var body, request, "zażółć"));
            Assert.Equal("hello", body);
            Assert.Equal("zażółć", lastBody);
            Assert.Equal(Encoding.UTF8.GetByteCount("zażółć"), lastLength);
        }

        [Fact]
        public void GetHeaderReturnsHeadersOnlyOnSuccess()
        {
            var web = new HttpWeb();
            Assert.Equal(200, web.GetHeader(out var headers, url + "page"));
            Assert.Equal("yes", headers["X-Test"]);
            // On a non-success code, the headers come back as null.
            Assert.Equal(404, web.GetHeader(out headers, url + "missing"));
            Assert.Null(headers);
        }

        [Fact]
        public void CookiesUserAgentAndBasicAuthenticationReachTheServer()
        {
            var web = new HttpWeb();
            Assert.StartsWith("Momozilla/5.0 (", web.UserAgent);
            web.UserAgent = "ObveTecTest/1.0";
            // This request stores the session cookie in this HttpWeb instance, and the next
            // request sends it back. The header assertions read what the second request delivered.
            web.GetResponse(out _, url + "cookie");
            var request = HttpWeb.AddBasicAuthentication(web.CreateRequest(url + "page"), "user", "pass");
            web.GetResponse(out _, request);
            Assert.Equal("session=abc", lastHeaders["Cookie"]);
            Assert.Equal("ObveTecTest/1.0", lastHeaders["User-Agent"]);
            // Basic authentication sends "Basic " followed by the Base64 of the ASCII bytes of
            // "user:pass".
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("user:pass")), lastHeaders["Authorization"]);

            // A new HttpWeb starts without the cookie, so cookies are kept per instance.
            new HttpWeb().GetResponse(out _, url + "page");
            Assert.Null(lastHeaders["Cookie"]);
        }

        [Fact]
        public void IgnoreSslAcceptsACertificateWithPolicyErrors()
        {
            var request = new HttpWeb { IgnoreSSL = true }.CreateRequest("https://127.0.0.1/");
            // The callback is called directly with a chain error, and no connection is made.
            // Without IgnoreSSL, no callback is set at all.
            Assert.True(request.ServerCertificateValidationCallback(request, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.Null(new HttpWeb().CreateRequest("https://127.0.0.1/").ServerCertificateValidationCallback);
        }
    }
}
