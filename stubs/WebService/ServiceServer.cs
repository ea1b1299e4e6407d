// Stand-in for the hall's web service (the HTTP server behind WebService.ServiceBase, e.g. the record list
// /GameService/User/GameRecordLogs.ws): a listener on 127.0.0.1 that answers each request with the JSON file
// named by its path in the folder given (/GameService/User/GameRecordLogs.ws -> DIR/GameService/User/
// GameRecordLogs.ws.json, 404 when there is none), whatever the query. It logs each request and stops by
// itself after the seconds given.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class ServiceServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string folder;
    Timer timer;

    ServiceServer(string folder)
    {
        this.folder = folder;
    }

    // Listens on a free port of 127.0.0.1 and gives the port; stops after the seconds given.
    public static int Start(string folder, int seconds = 60)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ServiceServer server = new ServiceServer(folder);
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        Log("listening on 127.0.0.1:" + port + ", answers from " + folder + ", stops in " + seconds + " s");
        Thread serve = new Thread(server.Serve);
        serve.IsBackground = true;
        serve.Start();
        server.timer = new Timer(state => server.listener.Close(), null, seconds * 1000, Timeout.Infinite);
        return port;
    }

    void Serve()
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/') + ".json");
                bool found = File.Exists(file);
                Log("request " + context.Request.Url.PathAndQuery + (found ? "" : " (no answer)"));
                byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
        catch (HttpListenerException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (InvalidOperationException)
        {
        }
        Log("stopped");
    }

    static void Log(string text)
    {
        Console.WriteLine("ServiceServer: " + text);
    }
}
