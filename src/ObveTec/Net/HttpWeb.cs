using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Windows.Forms;

namespace ObveTec.Net
{
    /// <summary>
    /// Wraps HttpWebRequest with shared cookies, timeouts and redirect settings. The response
    /// methods report failures through a status code and a text result rather than by throwing.
    /// </summary>
    public class HttpWeb
    {

        public static string GenerateUserAgent()
        {
            // Built from the OS platform, the OS version and the UI culture's two-letter language
            // code.
            return $"Momozilla/5.0 ({Environment.OSVersion.Platform.ToString()} ; {Environment.OSVersion.VersionString}; {Application.CurrentCulture.TwoLetterISOLanguageName})";
        }

        /// <summary>
        /// User agent sent to the server
        /// </summary>
        public string UserAgent { get; set; } = "";

        /// <summary>
        /// Request timeout, default 6000 ms
        /// </summary>
        public int Timeout { get; set; } = 6000;

        /// <summary>
        /// Maximum auto re-direct allowed, default 8x
        /// </summary>
        public int MaxRedirect { get; set; } = 8;

        /// <summary>
        /// Allow auto re-direct (i.e.: 302), default true
        /// </summary>
        public bool AllowRedirect { get; set; } = true;

        /// <summary>
        /// Httpweb
        /// </summary>
        public HttpWeb()
        {
            UserAgent = GenerateUserAgent();
        }

        /// <summary>
        /// Ignore HTTPS, default false
        /// </summary>
        public bool IgnoreSSL { get; set; }

        /// <summary>
        /// CookieContainer, default null. Used as parameter for sending cookies to server
        /// </summary>
        public CookieContainer CookierJar { get; set; } = null!;

        /// <summary>
        /// Generates a new HttpWebRequest
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>HttpWebRequest</returns>
        public HttpWebRequest CreateRequest(string url)
        {
            return CreateRequest(url, url);
        }

        /// <summary>
        /// Generates a new HttpWebRequest
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="referrerURL">URL to take cookie from</param>
        /// <returns>HttpWebRequest</returns>
        public HttpWebRequest CreateRequest(string url, string referrerURL)
        {
            // The cookie container is created on first use and then shared by every later request,
            // so cookies set by one response are sent with the next one.
            if (CookierJar == null)
            {
                CookierJar = new CookieContainer();
            }

            // The cast assumes an HTTP or HTTPS URL; other schemes make WebRequest.Create return a
            // different type.
            HttpWebRequest httpWR = (HttpWebRequest)WebRequest.Create(url);

            //Specify caching level: Always Make New Request
            httpWR.CachePolicy = new System.Net.Cache.RequestCachePolicy(
            System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            // MaximumAutomaticRedirections must be greater than zero, or the request setup throws.
            httpWR.MaximumAutomaticRedirections = MaxRedirect;
            httpWR.CookieContainer = CookierJar;
            httpWR.UserAgent = UserAgent;
            httpWR.AllowAutoRedirect = AllowRedirect;
            httpWR.Timeout = Timeout;

            if (IgnoreSSL)
            {
                httpWR.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }

            return httpWR;
        }

        /// <summary>
        /// Sends HTTP request and returns the response source.
        /// </summary>
        /// <param name="sourceCode">Output string whether the request was a success or not, depending on status code</param>
        /// <param name="url">Target web server</param>
        /// <param name="referrerURL">URL to take cookie from</param>
        /// <returns>Response status code from the target web server</returns>
        public int GetResponse(out string sourceCode, string url, string referrerURL = "")
        {
            HttpWebRequest request = CreateRequest(url, referrerURL);
            return GetResponse(
                out sourceCode,
                request
            );
        }

        /// <summary>
        /// Sends HTTP request and returns the response source.
        /// </summary>
        /// <param name="sourceCode">Output string whether the request was a success or not, depending on status code</param>
        /// <param name="webRequest">Prepared HTTP request</param>
        /// <returns>Response status code from the target web server</returns>
        public int GetResponse(out string sourceCode, HttpWebRequest webRequest)
        {
            // Returns 0 with the exception message when no HTTP response and no WebException
            // status is available.
            sourceCode = string.Empty;
            int responseCode = 0;

            try
            {
                using HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                responseCode = (int)response.StatusCode;

                StreamReader reader = (new StreamReader(response.GetResponseStream()));
                sourceCode = reader.ReadToEnd();

                response.Close();
                
            }
            catch (WebException webEx)
            {
                // Error statuses such as 404 or 500 arrive here as a WebException; the response
                // body and real status code are still read from it.
                if (webEx.Response is HttpWebResponse)
                {
                    using HttpWebResponse response = webEx.Response as HttpWebResponse;
                    StreamReader reader = (new StreamReader(response.GetResponseStream()));

                    if (reader != null)
                    {
                        sourceCode = reader.ReadToEnd();
                    }
                    responseCode = (int)response.StatusCode;
                }
                else
                {
                    // Without an HTTP response, the code is the WebExceptionStatus value, such as
                    // timeout or name resolution failure, not an HTTP status.
                    responseCode = (int)webEx.Status;
                    sourceCode = webEx.Message;
                }
            }
            catch (Exception e)
            {
                sourceCode = e.Message;
            }

            return responseCode;
        }

        /// <summary>
        /// Adds the Basic Authentication header to a HTTP request
        /// </summary>
        /// <param name="webRequest">Your prepared HttpWebRequest object</param>
        /// <param name="username">HTTP Username</param>
        /// <param name="password">HTTP Password</param>
        /// <returns>Modified HttpWebRequest object</returns>
        public static HttpWebRequest AddBasicAuthentication(HttpWebRequest webRequest, string username, string password)
        {
            // Credentials are joined as "user:password", encoded with Encoding.Default and then
            // Base64, and set directly as the header so they go with the first request.
            webRequest.Headers["Authorization"] = "Basic " +
                    Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(username + ":" + password));
            webRequest.PreAuthenticate = true;
            return webRequest;
        }

        /// <summary>
        /// Sends a HTTP POST request with the data supplied in the postData parameter
        /// </summary>
        /// <param name="sourceCode">Output string whether the request was a success or not, depending on status code</param>
        /// <param name="webRequest">Prepared HTTP request</param>
        /// <param name="postData">Data sent to the server as POST Request</param>
        /// <returns>Response status code from the target web server</returns>
        public int GetPOSTResponse(out string sourceCode, HttpWebRequest webRequest, string postData)
        {
            // The method, such as POST, and the content type must already be set on webRequest;
            // only the body and its length are set here.
            sourceCode = "";
            int responseCode = 0;

            byte[] data = System.Text.Encoding.UTF8.GetBytes(postData);

            // ContentLength counts UTF-8 bytes rather than characters, so non-ASCII text gets the
            // correct length.
            webRequest.ContentLength = data.Length;
            try
            {
                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
            }
            catch (Exception Ex)
            {
                // A failure while writing the body returns 0 with the error text and does not
                // attempt to read a response.
                sourceCode = Ex.Message;
                return responseCode;
            }
            return GetResponse(out sourceCode, webRequest);
        }


        /// <summary>
        /// Sends HTTP Request HEAD to the destination web server
        /// </summary>
        /// <param name="headerCollection">Returns a list of header keys and their values</param>
        /// <param name="url">Destination web address</param>
        /// <param name="referrerURL">URL to take cookie from</param>
        /// <returns>Response status code from the target web server</returns>
        public int GetHeader(out WebHeaderCollection headerCollection, string url, string referrerURL = "")
        {
            // Headers are returned only on success; on an HTTP error, headerCollection stays null
            // while the status code is still reported.
            headerCollection = null;
            int responseCode = 0;
            HttpWebRequest request = CreateRequest(url, referrerURL);
            request.Method = "HEAD";

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                headerCollection = response.Headers;
                responseCode = (int)response.StatusCode;
                response.Close();
                response = null;
            }
            catch (WebException webEx)
            {

                if (webEx.Response is HttpWebResponse)
                {
                    responseCode = (int)(webEx.Response as HttpWebResponse).StatusCode;
                    webEx.Response.Close();
                }
                else
                {
                    responseCode = (int)webEx.Status;
                }

            }
            catch { }

            return responseCode;
        }
    }
}
