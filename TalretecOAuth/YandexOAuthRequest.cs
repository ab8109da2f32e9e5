using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
namespace Talretec.OAuth
{
	////// Yandex OAuth request for performing HTTP/loopback OAuth process //////
	[ComVisible(false)]
	class YandexOAuthRequest : OAuthRequest
	{
        [ComVisible(false)]
        class YandexOAuthClient : ITalretecOAuthClient
        {
            /*****************************************************/
            //   to run this sample you must replace the             /
            //   following with an actual clientId and 					   /
            //   clientSecret registered with Yandex accounts     /
            /*****************************************************/
            private const string clientId =@"<ENCRYPTED_CLIENT_ID>";

            private const string clientSecret =@"<ENCRYPTED_CLIENT_SECRET>";
            private const string low = "<ENCRYPTION_KEY>";

            public string GetPrimary()
            {
                return clientId;
            }
            public string GetSecondary()
            {
                return clientSecret;
            }
            public string GetLow()
            {
                return low;
            }
        }

        // OAuth endpoint information; the environment variable TALRETEC_YANDEX_OAUTH names another
        // server to use in place of https://oauth.yandex.com.
        private static readonly string server = Environment.GetEnvironmentVariable("TALRETEC_YANDEX_OAUTH") ?? "https://oauth.yandex.com";
        private static readonly string authorizationEndpoint = server + "/authorize";
		private static readonly string tokenEndpoint = server + "/token";

		string state= null;
        string code_verifier = null;
        string redirectURI = null;
        string errorMessage = null;

        public YandexOAuthRequest()
		{
		}

        public override string GetRedirectURI()
        {
            // This must match the prefix that the HttpListener is registered on, or the callback
            // never arrives.
            return "http://127.0.0.1:80/talretec/tfo/auth/yandex/";
        }

        //Creates the OAuth 2.0 authorization request.
        public override string GetRequestURI(string redirectURI)
        {
            //Generates state value.
            state = Util.randomDataBase64url(32);

            if (oauthClient == null)
            {
                oauthClient = new YandexOAuthClient();
            }

            // The stored client id is decrypted with the key from GetLow on every request, so
            // these constants are never sent as they stand.
            string clientId = Decrypt256(oauthClient.GetPrimary(), getLow(oauthClient.GetLow()));
            // Creates the OAuth 2.0 authorization request.
            string authorizationRequest = string.Format("{0}?response_type=code&client_id={1}&state={2}&scope={3}&force_confirm=yes",
                authorizationEndpoint,
                clientId,
                state,
                System.Uri.EscapeDataString(GetRequestScopes()));

            this.redirectURI = redirectURI;

            return authorizationRequest;
        }

        public override string GetProvider()
		{
			return "Yandex";
		}

		public override void HttpListenerCallback(IAsyncResult result)
		{
			if (result == null)
			{
                return;
            }

            // Cleared first so the check after the exchange reflects only this callback and not a
            // token from an earlier sign-in.
            tokenInfo.AccessToken = null;

            var listener = (HttpListener)result.AsyncState;
            // Call EndGetContext to complete the asynchronous operation.
            var context = listener.EndGetContext(result);

            // here we finally got the access code.
            if (context.Request.QueryString.Get("error") != null)
            {
                SendFailure(context, listener);
                return;
            }

            // Look for the access code.
            if (context.Request.QueryString.Get("code") == null || context.Request.QueryString.Get("state") == null)
            {
                SendFailure(context, listener);
                return;
            }

            // extracts the code
            var code = context.Request.QueryString.Get("code");
            // Both values are required, because a callback carrying only one of them is refused
            // above.
            var incoming_state = context.Request.QueryString.Get("state");

            // Compares the received state to the expected value, to ensure that
            // this app made the request which resulted in authorization.
            if (incoming_state != state)
            {
                SendFailure(context, listener);
                return;
            }

            // Starts the code exchange at the Token Endpoint.
            performCodeExchange(code, code_verifier, redirectURI);

            // Checks if the code returned an access token.
            if (!string.IsNullOrEmpty(tokenInfo.AccessToken))
            {
                SendResponse(context);
                listener.Close();
            }
            else
            {
                SendFailure(context, listener);
            }
        }

        // Handles the code exchange with Yandex Authorization Server.
        void performCodeExchange(string code, string code_verifier, string redirectURI)
		{
            if (oauthClient == null)
            {
                oauthClient = new YandexOAuthClient();
            }

            // The secret is decrypted only for the token exchange, where it goes in the POST body
            // together with the id.
            string clientId = Decrypt256(oauthClient.GetPrimary(), getLow(oauthClient.GetLow()));
            string secret = Decrypt256(oauthClient.GetSecondary(), getLow(oauthClient.GetLow()));

            // builds the  request
            string tokenRequestBody = string.Format("grant_type=authorization_code&code={0}&client_id={1}&client_secret={2}",
                code,
                clientId,
                secret);

			// sends the request
			HttpWebRequest tokenRequest = (HttpWebRequest)WebRequest.Create(tokenEndpoint);
			tokenRequest.ProtocolVersion = HttpVersion.Version11;
			tokenRequest.Method = "POST"; // According to Yandex documentation, token endpoint accepts only POST requests
			tokenRequest.ContentType = "application/x-www-form-urlencoded";
			tokenRequest.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
			// ASCII encoding is used because the body is expected to hold only URL-style
			// characters. ContentLength must equal this byte count.
			byte[] bodyBytes = Encoding.ASCII.GetBytes(tokenRequestBody);
			tokenRequest.ContentLength = bodyBytes.Length;
			try
			{
				Stream stream = tokenRequest.GetRequestStream();
				stream.Write(bodyBytes, 0, bodyBytes.Length);
				stream.Close();

				// gets the response
				WebResponse tokenResponse = tokenRequest.GetResponse();
				using (StreamReader reader = new StreamReader(tokenResponse.GetResponseStream()))
				{
					// reads response body
					string responseText = reader.ReadToEnd();

					// converts to dictionary
					Dictionary<string, string> tokenEndpointDecoded = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseText);

					tokenInfo.AccessToken = tokenEndpointDecoded["access_token"];
					tokenInfo.RefreshToken = tokenEndpointDecoded["refresh_token"];
					tokenInfo.TokenType = tokenEndpointDecoded["token_type"];
					// The expires_in value is read as a string and then parsed to seconds. A
					// response missing any of these keys throws KeyNotFoundException, which the
					// WebException handler does not catch.
					string seconds = tokenEndpointDecoded["expires_in"];
					tokenInfo.ExpiresInSeconds = long.Parse(seconds);
				}
			}
			catch (WebException wex)
			{
                // Connection and HTTP-level failures are kept here. The caller sees them only as
                // an access token that is still null.
                errorMessage = wex.Message;
            }
        }

        string GetRequestScopes()
		{
            string scope = "";
            // An empty or null scope list gives an empty string, which still appears as an empty
            // scope parameter.
            if (scopes == null || scopes.Count == 0)
            {
                return scope;
            }

            // The scopes are joined with single spaces, so { "a", "b" } becomes "a b" and is
            // escaped to "a%20b" in the link.
            foreach (string s in scopes)
            {
                if (!string.IsNullOrEmpty(scope))
                {
                     scope += " ";
                }
                scope += s;
            }

            return scope;
		}
	}
}
