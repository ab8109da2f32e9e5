// A host's part of a sign-in: its client id and secret, the address opened with an HTTP GET in a
// browser's place, and the token printed. Arguments: client id, client secret.
using System;
using System.Net;
using Talretec.OAuth;

class Client : ITalretecOAuthClient
{
    readonly string id, secret;

    public Client(string id, string secret)
    {
        this.id = id;
        this.secret = secret;
    }

    public string GetPrimary() => id;
    public string GetSecondary() => secret;
    public string GetLow() => "";
}

static class Program
{
    static void Main(string[] args)
    {
        var signIn = new YandexSignIn();
        string address = signIn.Start(new Client(args[0], args[1]), "login:info");
        new WebClient().DownloadStringAsync(new Uri(address));
        Console.WriteLine(signIn.Wait(30000) ?? "No token");
    }
}
