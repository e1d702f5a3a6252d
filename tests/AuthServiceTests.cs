/*
 * Tests AuthServiceRequester and AuthServiceProviderHttp against an HttpListener on a free
 * loopback port. Each test first queues the status codes and bodies the listener should send, in
 * order. A background loop records each request and its body, then answers with the next queued
 * reply. The tests then check the form body, content type and Basic header that were sent, and how
 * the returned token is read from the JSON. Dispose closes the listener, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.EndPoint;
using Xunit;

namespace NVIDIA.GridService.Tests
{
    public class AuthServiceTests : IDisposable
    {
        /// <summary>
        /// The refresh token holds '+' and '/', so the refresh test can check that they are
        /// percent-encoded.
        /// </summary>
        private const string Reply = "{\"access_token\":\"acc1\",\"refresh_token\":\"ref+1/x\",\"token_type\":\"Bearer\",\"expires_in\":3600}";

        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// One entry is needed per request. A request with nothing queued makes Dequeue throw
        /// InvalidOperationException on the serving task, which ends it.
        /// </summary>
        private readonly Queue<KeyValuePair<int, string>> _replies = new Queue<KeyValuePair<int, string>>();
        /// <summary>
        /// Requests and bodies are added together under a lock on _requests, so index i of each
        /// list belongs to the same request.
        /// </summary>
        private readonly List<HttpListenerRequest> _requests = new List<HttpListenerRequest>();
        private readonly List<string> _bodies = new List<string>();
        private readonly AuthServiceRequester _requester;

        public AuthServiceTests()
        {
            int port = FreePort();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            Task.Run(() => Serve());
            _requester = new AuthServiceRequester(new AuthServiceProviderHttp(), new AuthServiceEndPoint(string.Format("http://127.0.0.1:{0}/token", port)));
        }

        public void Dispose()
        {
            _listener.Close();
        }

        internal static int FreePort()
        {
            // Port 0 makes the OS choose an unused port; it is read, then released for the
            // HttpListener to take.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose closes the listener, and the loop then
                    // returns quietly.
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    lock (_requests)
                    {
                        _requests.Add(context.Request);
                        _bodies.Add(reader.ReadToEnd());
                    }
                }

                var reply = _replies.Dequeue();
                var bytes = Encoding.UTF8.GetBytes(reply.Value);
                context.Response.StatusCode = reply.Key;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        /// <summary>
        /// This is the smallest IOAuthConfiguration possible, with both properties left null; only
        /// the no-connection test uses it.
        /// </summary>
        private sealed class Configuration : IOAuthConfiguration
        {
            public string ContentType { get; set; }
            public WebHeaderCollection Headers { get; set; }
        }

        [Fact]
        public async Task SignInPostsTheFormAndReadsTheToken()
        {
            _replies.Enqueue(new KeyValuePair<int, string>(200, Reply));
            _replies.Enqueue(new KeyValuePair<int, string>(200, Reply));

            // Two replies are queued because this synchronous call and RequestLoginAsync below
            // each send one request.
            var token = _requester.AcquireTask(new Credential("a&b", Secure("p=1 2")));

            Assert.True(token.IsValid);
            Assert.Equal("acc1", token.AccessToken.GetUnsecureString());
            Assert.Equal("ref+1/x", token.RefreshToken.GetUnsecureString());
            Assert.Equal("POST", _requests[0].HttpMethod);
            // The expected body is traced from the inputs: "a&b" becomes a%26b, and "p=1 2"
            // becomes p%3D1%202, with the space written as %20, not '+'.
            Assert.Equal("grant_type=password&username=a%26b&password=p%3D1%202", _bodies[0]);
            Assert.Equal("application/x-www-form-urlencoded;charset=UTF-8", _requests[0].ContentType);
            // The expected header is "Basic " plus the Base64 of the client id and secret joined
            // by a colon.
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("YOUR_CLIENT_ID:YOUR_CLIENT_SECRET")), _requests[0].Headers["Authorization"]);

            var asyncToken = await _requester.RequestLoginAsync(new Credential("a&b", Secure("p=1 2")));
            Assert.True(asyncToken.IsValid);
            // The same credential must give identical bodies on the synchronous and async paths.
            Assert.Equal(_bodies[0], _bodies[1]);
        }

        [Fact]
        public async Task RefreshPostsTheIssuedRefreshToken()
        {
            _replies.Enqueue(new KeyValuePair<int, string>(200, Reply));
            _replies.Enqueue(new KeyValuePair<int, string>(200, "{\"access_token\":\"acc2\",\"refresh_token\":\"ref2\",\"token_type\":\"Bearer\",\"expires_in\":3600}"));
            var token = _requester.AcquireTask(new Credential("user", Secure("pw")));

            var refreshed = await _requester.RequestRefreshAsync(token);

            // The refresh token from the first reply, "ref+1/x", is sent as ref%2B1%2Fx.
            Assert.Equal("grant_type=refresh_token&refresh_token=ref%2B1%2Fx", _bodies[1]);
            Assert.True(refreshed.IsValid);
            Assert.Equal("acc2", refreshed.AccessToken.GetUnsecureString());
        }

        [Fact]
        public void RefusedOrIncompleteRepliesGiveInvalidTokens()
        {
            // The first reply is refused with a 400. The second is a 200 that lacks refresh_token
            // and expires_in. Each call takes one reply in order, and both must give invalid
            // tokens.
            _replies.Enqueue(new KeyValuePair<int, string>(400, "{\"error\":\"invalid_grant\"}"));
            _replies.Enqueue(new KeyValuePair<int, string>(200, "{\"access_token\":\"acc1\",\"token_type\":\"Bearer\"}"));

            Assert.False(_requester.AcquireTask(new Credential("user", Secure("wrong"))).IsValid);
            Assert.False(_requester.AcquireTask(new Credential("user", Secure("pw"))).IsValid);
        }

        [Fact]
        public void NothingListeningIsNoConnection()
        {
            // This takes a newly freed port with nothing bound to it, so the connection is
            // refused.
            var endPoint = new AuthServiceEndPoint(string.Format("http://127.0.0.1:{0}/token", FreePort()));

            // The refused connection is reported through the status instead of a thrown exception.
            var result = new AuthServiceProviderHttp().RequestResponse(endPoint, new Configuration(), new byte[] { 1 });

            Assert.Equal(RequestStatus.NoConnection, result.Status);
        }
    }
}
