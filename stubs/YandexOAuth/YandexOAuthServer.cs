// Stand-in for the Yandex OAuth server (its authorize and token addresses), listening on 127.0.0.1.
// It serves the one client named on its command line: port, client id, client secret, redirect URI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace YandexOAuth
{
    public class YandexOAuthServer
    {
        readonly string clientId, clientSecret, redirectURI;
        readonly HashSet<string> codes = new HashSet<string>();
        readonly HttpListener listener = new HttpListener();

        public YandexOAuthServer(int port, string clientId, string clientSecret, string redirectURI)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.redirectURI = redirectURI;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        static void Main(string[] args)
        {
            new YandexOAuthServer(int.Parse(args[0]), args[1], args[2], args[3]).Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() => { while (true) Serve(listener.GetContext()); }) { IsBackground = true }.Start();
        }

        void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            // Unlike the real Yandex authorize endpoint, this stub shows no sign-in or consent
            // page and does not check response_type or the redirect URI; any request with the
            // right client_id is sent straight back with a code.
            if (request.Url.AbsolutePath == "/authorize" && request.QueryString["client_id"] == clientId)
            {
                // A fresh code goes back to the client's callback with the state it sent.
                string code = Guid.NewGuid().ToString("N");
                codes.Add(code);
                response.Redirect(redirectURI + "?code=" + code + "&state=" + Uri.EscapeDataString(request.QueryString["state"] ?? ""));
            }
            else if (request.Url.AbsolutePath == "/token" && request.HttpMethod == "POST")
            {
                // Unlike OAuth 2.0 token endpoints such as Yandex's, which require
                // grant_type=authorization_code, this stub never reads grant_type.
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                // A code is good once, and only with the client's id and secret.
                if (form["client_id"] == clientId && form["client_secret"] == clientSecret && codes.Remove(form["code"]))
                {
                    string token = Guid.NewGuid().ToString("N");
                    Console.WriteLine("Issued access_token " + token);
                    Write(response, "{\"access_token\":\"" + token + "\",\"refresh_token\":\"" + Guid.NewGuid().ToString("N")
                        + "\",\"token_type\":\"bearer\",\"expires_in\":31536000}");
                }
                else
                {
                    response.StatusCode = 400;
                    Write(response, "{\"error\":\"invalid_grant\"}");
                }
            }
            else
            {
                response.StatusCode = 400;
            }
            response.Close();
        }

        static void Write(HttpListenerResponse response, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            response.ContentType = "application/json";
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
