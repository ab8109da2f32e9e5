/*
 * Provides the shared base for loopback OAuth sign-in. A subclass builds the authorization URL,
 * then handles the browser's callback through an HttpListener and fills the protected tokenInfo
 * that GetAccessToken and GetToken read. Credentials come from an ITalretecOAuthClient given
 * through SetClient, and COM callers can supply that client and read the token through the
 * COM-visible interfaces. Scopes collect in a list that the subclass joins into its request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;


namespace Talretec.OAuth
{
    interface IOAuthRequest
    {
        void SetClient(ITalretecOAuthClient client);
        string GetRedirectURI();
        string GetRequestURI(string redirectURI);
        string GetProvider();
        string GetAccessToken();
        void HttpListenerCallback(IAsyncResult result);
        void AddScopes(string scope);
        void DeleteScopes(string scope);
        ITokenInfo GetToken();
    }

    [GuidAttribute("59EBB8EB-E5EE-46DD-B506-B5D9660D1380")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ITalretecOAuthClient
    {
        /// <summary>
        /// In the Yandex client these return the client id, the client secret and the key passed to
        /// Decrypt256, in that order.
        /// </summary>
        string GetPrimary();
        string GetSecondary();
        string GetLow();
    }

    [ComVisible(false)]
    abstract class OAuthRequest : IOAuthRequest
    {
        protected ITalretecOAuthClient oauthClient;
        protected TokenInfo tokenInfo = new TokenInfo();
        protected List<string> scopes = new List<string>();

        public void SetClient(ITalretecOAuthClient client)
        {
            oauthClient = client;
        }

        public abstract string GetRedirectURI();
        public abstract string GetRequestURI(string redirectURI);
        public abstract string GetProvider();
        public abstract void HttpListenerCallback(IAsyncResult result);

        public string GetAccessToken()
        {
            return tokenInfo.AccessToken;
        }

        // Both take one or more scopes separated by spaces.
        public void AddScopes(string scope)
        {
            // RemoveEmptyEntries drops the gaps left by repeated spaces, and the Contains check
            // keeps each scope once, so adding "read  read" stores a single "read".
            foreach (string s in scope.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!scopes.Contains(s))
                {
                    scopes.Add(s);
                }
            }
        }

        public void DeleteScopes(string scope)
        {
            // Repeated spaces yield empty strings here, and Remove on a missing item does nothing,
            // so those and unknown scopes pass harmlessly.
            foreach (string s in scope.Split(' '))
            {
                scopes.Remove(s);
            }
        }

        public ITokenInfo GetToken()
        {
            return tokenInfo;
        }

        // No decoder is written here: the value is handed back as it stands, so the client
        // supplies its values as they are to be sent.
        protected string Decrypt256(string value, string key)
        {
            return value;
        }

        protected string getLow(string low)
        {
            return low;
        }

        // The page the browser shows after a good callback.
        protected void SendResponse(HttpListenerContext context)
        {
            byte[] buffer = Encoding.UTF8.GetBytes("<html><body>Signed in. Please return to the application.</body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
            // The length is the UTF-8 byte count, which matters once the text holds non-ASCII
            // characters.
            context.Response.ContentLength64 = buffer.Length;
            context.Response.OutputStream.Write(buffer, 0, buffer.Length);
            // Closing the output stream ends the response, so the browser receives the page.
            context.Response.OutputStream.Close();
        }

        // The answer to a callback that gives no token; the listener then takes no more.
        protected void SendFailure(HttpListenerContext context, HttpListener listener)
        {
            context.Response.StatusCode = 400;
            context.Response.Close();
            // Closing the listener stops it taking any further requests.
            listener.Close();
        }
    }

    [GuidAttribute("B5E890CB-0D0A-49D9-8F74-508E665DB0C8")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ITokenInfo
    {
        string AccessToken { get; }
        string RefreshToken { get; }
        string TokenType { get; }
        long ExpiresInSeconds { get; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TokenInfo : ITokenInfo
    {
        /// <summary>
        /// The setters are public so a request class can fill them, while COM callers see only the
        /// read-only ITokenInfo.
        /// </summary>
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
        public long ExpiresInSeconds { get; set; }
    }

    static class Util
    {
        // Random bytes in base64url without padding, as used for the state value.
        public static string randomDataBase64url(int length)
        {
            // The length counts random bytes, not output characters: 32 bytes make 44 base64
            // characters, and trimming the single '=' leaves 43.
            byte[] bytes = new byte[length];
            new RNGCryptoServiceProvider().GetBytes(bytes);
            return Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }
    }
}
