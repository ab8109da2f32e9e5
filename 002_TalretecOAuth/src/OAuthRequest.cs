using System;
using System.Runtime.InteropServices;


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

    /// <summary>
    /// This GUID identifies the interface to COM clients. It must stay fixed once the interface is
    /// registered.
    /// </summary>
    [GuidAttribute("59EBB8EB-E5EE-46DD-B506-B5D9660D1380")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ITalretecOAuthClient
    {
        /// <summary>
        /// The three getters return encrypted client values and the key used to decrypt them, in
        /// that order of use.
        /// </summary>
        string GetPrimary();
        string GetSecondary();
        string GetLow();
    }
}
