using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace Talretec.OAuth
{
    ////// The entry a host calls: a Yandex sign-in through a loopback listener //////
    [GuidAttribute("1D272F7E-92B5-4F07-A9E9-02AA394CFDAC")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class YandexSignIn
    {
        YandexOAuthRequest request;
        HttpListener listener;
        ManualResetEvent called = new ManualResetEvent(false);
        volatile bool timedOut;

        // Listens for the callback and returns the address the host opens in a browser.
        public string Start(ITalretecOAuthClient client, string scopes)
        {
            request = new YandexOAuthRequest();
            request.SetClient(client);
            request.AddScopes(scopes);
            listener = new HttpListener();
            listener.Prefixes.Add(request.GetRedirectURI());
            listener.Start();
            listener.BeginGetContext(result =>
            {
                // Closing the listener after the time-out completes it with no request to hand over.
                if (!timedOut)
                {
                    request.HttpListenerCallback(result);
                }
                called.Set();
            }, listener);
            return request.GetRequestURI(request.GetRedirectURI());
        }

        // Gives the access token once the callback has run, or null after the time-out.
        public string Wait(int milliseconds)
        {
            timedOut = !called.WaitOne(milliseconds);
            listener.Close();
            return request.GetAccessToken();
        }

        public ITokenInfo GetToken()
        {
            return request.GetToken();
        }
    }
}
