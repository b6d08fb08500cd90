// Stand-in for the game's content server: a small HTTP program that serves the files of a folder
// (settings, version files, bundles) at their paths below it, on 127.0.0.1, and answers 404 Not
// Found for anything else. Each request is logged.
//     dotnet run --project stubs/ContentServer -- FOLDER [PORT]    (no PORT: a free one)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ContentServer
{
    static void Main(string[] args)
    {
        Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, out int port);
        Console.WriteLine("Content server on 127.0.0.1:" + port + " serving " + Path.GetFullPath(args[0]));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves folder on port (0: a free port, given back in bound) until the listener is stopped.</summary>
    public static HttpListener Start(string folder, int port, out int bound)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string root = Path.GetFullPath(folder) + Path.DirectorySeparatorChar;
        new Thread(() => Serve(listener, root)) { IsBackground = true }.Start();
        bound = port;
        return listener;
    }

    static void Serve(HttpListener listener, string root)
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string asked = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            string file = Path.GetFullPath(Path.Combine(root, asked.TrimStart('/')));
            bool found = context.Request.HttpMethod == "GET" && file.StartsWith(root) && File.Exists(file);
            Console.WriteLine("[ContentServer] " + context.Request.HttpMethod + " " + asked + (found ? " 200" : " 404"));
            context.Response.StatusCode = found ? 200 : 404;
            if (found) context.Response.OutputStream.Write(File.ReadAllBytes(file));
            context.Response.Close();
        }
    }
}
