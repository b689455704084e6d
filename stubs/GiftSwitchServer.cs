// Stand-in for the game's gift-switch server, which is not rebuilt here. It listens on 127.0.0.1 at
// a free port and answers POST /user/giftSwitch with its switch word when the form has a name
// field, else 400.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

public class GiftSwitchServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string word;

    public string Url { get; }

    public GiftSwitchServer(string word)
    {
        this.word = word;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Url = "http://127.0.0.1:" + port + "/user/giftSwitch";
        Serve();
    }

    async void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            var request = context.Request;
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            bool found = request.HttpMethod == "POST" && request.Url.AbsolutePath == "/user/giftSwitch";
            context.Response.StatusCode = !found ? 404 : form["name"] == null ? 400 : 200;
            var body = Encoding.UTF8.GetBytes(context.Response.StatusCode == 200 ? word : "");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
