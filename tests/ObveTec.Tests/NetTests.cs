using System.Net.Security;
using ObveTec.Net;

namespace ObveTec.Tests
{
    public class NetTests
    {
        [Fact]
        public void IgnoreSslAcceptsACertificateWithPolicyErrors()
        {
            var request = new HttpWeb { IgnoreSSL = true }.CreateRequest("https://127.0.0.1/");
            Assert.True(request.ServerCertificateValidationCallback(request, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.Null(new HttpWeb().CreateRequest("https://127.0.0.1/").ServerCertificateValidationCallback);
        }
    }
}
