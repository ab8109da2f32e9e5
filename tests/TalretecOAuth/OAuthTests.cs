/*
 * Runs the Yandex OAuth request against a local YandexOAuthServer on port 8734, which the request
 * finds through the variable set in the static constructor. An HttpListener on the fixed Redirect
 * address catches the browser's callback. Tests either read the callback's code and state by
 * following the authorize address without redirects, or fetch it with a WebClient while Browse
 * hands the listener's request to HttpListenerCallback. Every exchange checked, good or bad, ends
 * with the listener closed, and the page the browser receives shows success or refusal.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Talretec.OAuth;
using Xunit;
using YandexOAuth;

namespace Security.Tests
{
    // One class, so that no two tests listen on port 80 at once.
    public class OAuthTests
    {
        /// <summary>
        /// The server is registered with this exact callback, and the listener uses it as its
        /// prefix.
        /// </summary>
        const string Redirect = "http://127.0.0.1:80/talretec/tfo/auth/yandex/";

        static OAuthTests()
        {
            Environment.SetEnvironmentVariable("TALRETEC_YANDEX_OAUTH", "http://127.0.0.1:8734");
            // The server gets the same client id and secret that Client returns by default.
            new YandexOAuthServer(8734, "id", "secret", Redirect).Start();
        }

        /// <summary>
        /// Primary is the client id and secondary the secret, which a test can make wrong.
        /// </summary>
        class Client : ITalretecOAuthClient
        {
            readonly string secret;
            public Client(string secret) { this.secret = secret; }
            public string GetPrimary() => "id";
            public string GetSecondary() => secret;
            public string GetLow() => "";
        }

        static YandexOAuthRequest NewRequest(string secret = "secret")
        {
            var request = new YandexOAuthRequest();
            request.SetClient(new Client(secret));
            return request;
        }

        /// <summary>
        /// Gives a parameter's raw, still-escaped value, or an empty string when it is absent;
        /// ...&amp;scope=a%20c&amp; gives a%20c.
        /// </summary>
        static string Query(string address, string name) => Regex.Match(address, name + "=([^&]*)").Groups[1].Value;

        static HttpListener Listen()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(Redirect);
            listener.Start();
            return listener;
        }

        // A closed listener takes no more requests.
        static bool Open(HttpListener listener)
        {
            // BeginGetContext throws ObjectDisposedException once the listener is closed.
            try { listener.BeginGetContext(null, null); return true; }
            catch (ObjectDisposedException) { return false; }
        }

        // The callback address the server sends the browser to, with its code and state.
        static string Authorize(string address)
        {
            // With redirects off, the server's redirect answer is read instead of followed, and
            // its Location is the callback carrying code and state.
            var get = (HttpWebRequest)WebRequest.Create(address);
            get.AllowAutoRedirect = false;
            using (var response = get.GetResponse())
                return response.Headers["Location"];
        }

        // A browser's GET of url (redirects followed), its callback handed to the request as the
        // listener gets it; gives the page the browser is sent.
        static Task<string> Browse(YandexOAuthRequest request, HttpListener listener, string url)
        {
            // The listener waits before the download starts so the redirected browser request is
            // caught. WaitOne blocks until it arrives, and the callback runs on this thread before
            // the page task is returned.
            var result = listener.BeginGetContext(null, listener);
            var page = new WebClient().DownloadStringTaskAsync(url);
            result.AsyncWaitHandle.WaitOne();
            request.HttpListenerCallback(result);
            return page;
        }

        [Fact]
        public void AddressCarriesClientIdNewStateAndEscapedScopes()
        {
            // An address without scopes carries an empty scope. Scopes are escaped, the colon as
            // %3A and the space as %20. Each address gets a fresh state.
            var request = NewRequest();
            string none = request.GetRequestURI(Redirect);
            request.AddScopes("login:info login:email");
            string two = request.GetRequestURI(Redirect);

            Assert.StartsWith("http://127.0.0.1:8734/authorize?response_type=code&client_id=id&state=", none);
            Assert.Contains("&scope=&", none);
            Assert.Contains("&scope=login%3Ainfo%20login%3Aemail&", two);
            Assert.NotEqual(Query(none, "state"), Query(two, "state"));
        }

        [Fact]
        public void AddAndDeleteScopesChangeTheNextAddress()
        {
            // Scopes keep first-added order without repeats: "a b" then "c a" give a b c, and
            // deleting b leaves a c.
            var request = NewRequest();
            request.AddScopes("a b");
            request.AddScopes("c a");
            Assert.Equal("a%20b%20c", Query(request.GetRequestURI(Redirect), "scope"));
            request.DeleteScopes("b");
            Assert.Equal("a%20c", Query(request.GetRequestURI(Redirect), "scope"));
        }

        [Fact]
        public async Task GoodExchangeFillsTheTokenAnswersTheBrowserAndClosesTheListener()
        {
            var request = NewRequest();
            using (var listener = Listen())
            {
                // The download follows the server's redirect to the listener, and the callback
                // exchanges the code for a token before the listener closes.
                string page = await Browse(request, listener, request.GetRequestURI(Redirect));
                ITokenInfo token = request.GetToken();

                Assert.Contains("Signed in", page);
                Assert.NotEmpty(token.AccessToken);
                Assert.NotEmpty(token.RefreshToken);
                Assert.Equal("bearer", token.TokenType);
                Assert.Equal(31536000, token.ExpiresInSeconds);
                Assert.False(Open(listener));
            }
        }

        // {0} code, {1} state: each callback would pass with both, the right secret and the token
        // endpoint reachable.
        [Theory]
        [InlineData("error=access_denied&code={0}&state={1}", "secret")]
        [InlineData("code={0}", "secret")]
        [InlineData("state={1}", "secret")]
        [InlineData("code={0}&state=other", "secret")]
        [InlineData("code={0}&state={1}", "wrong")]
        [InlineData("code={0}&state={1}", "secret", true)]
        public void BadCallbackOrFailedExchangeGivesNoTokenRefusesTheBrowserAndClosesTheListener(string query, string secret, bool down = false)
        {
            // Each case breaks one condition: an error parameter, a missing state or code, a
            // different state, a wrong secret, or a token endpoint that refuses to connect.
            var request = NewRequest(secret);
            string callback = Authorize(request.GetRequestURI(Redirect));
            var token = ServicePointManager.FindServicePoint(new Uri("http://127.0.0.1:8734/token"));
            // A connection left open by an earlier request would be used again, not made anew.
            token.CloseConnectionGroup("");
            if (down)
                token.BindIPEndPointDelegate = delegate { throw new SocketException(); };
            using (var listener = Listen())
            {
                try
                {
                    // Browse has already run the callback, so the token and the listener can be
                    // checked before the page finishes.
                    var page = Browse(request, listener, Redirect + "?" + string.Format(query, Query(callback, "code"), Query(callback, "state")));

                    Assert.Null(request.GetAccessToken());
                    Assert.False(Open(listener));
                    // The browser gets 400 Bad Request, which WebClient raises as a WebException
                    // inside the task's AggregateException.
                    var refused = (WebException)Assert.Throws<AggregateException>(() => page.Wait(5000)).InnerException;
                    Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)refused.Response).StatusCode);
                }
                finally
                {
                    token.BindIPEndPointDelegate = null;
                }
            }
        }

        [Fact]
        public async Task SignInGivesTheTokenOrNothingAfterTheTimeOut()
        {
            // Start gives the address to open. Wait blocks up to the given milliseconds for the
            // access token and gives null if none arrives in time, as with the unbrowsed second
            // sign-in.
            var signIn = new YandexSignIn();
            var page = new WebClient().DownloadStringTaskAsync(signIn.Start(new Client("secret"), "login:info"));
            string token = signIn.Wait(10000);

            Assert.Contains("Signed in", await page);
            Assert.NotNull(token);
            Assert.Equal(token, signIn.GetToken().AccessToken);

            var unanswered = new YandexSignIn();
            unanswered.Start(new Client("secret"), "");
            Assert.Null(unanswered.Wait(100));
        }
    }
}
