// Stand-in for the game's level server (DeadHunter.ZHunterEditorURL): a small HTTP program on
// 127.0.0.1 that keeps the levels players share as files under FOLDER/levels/, logging each request.
//     POST uploader_simple.php   multipart form: the part `file` with a file name is stored as
//                                levels/<that name> (a file of that name is replaced)
//     GET levels/<code>.txt      the level stored under that code, else 404 Not Found
//     GET levels/topbest.txt     the stored file of that name if one was uploaded, else the top
//                                list: a line `code;downloads` for each level held, most downloaded first
//     dotnet run --project stubs/LevelServer -- FOLDER [PORT]    (no PORT: a free one)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class LevelServer
{
	static void Main(string[] args)
	{
		Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, out int port);
		Console.WriteLine("Level server on 127.0.0.1:" + port + " keeping levels in " + Path.GetFullPath(Path.Combine(args[0], "levels")));
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Serves on port (0: a free port, given back in bound) until the listener is stopped.</summary>
	public static HttpListener Start(string folder, int port, out int bound)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		string levels = Path.Combine(Path.GetFullPath(folder), "levels");
		Directory.CreateDirectory(levels);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => Serve(listener, levels)) { IsBackground = true }.Start();
		bound = port;
		return listener;
	}

	static void Serve(HttpListener listener, string levels)
	{
		Dictionary<string, int> downloads = new Dictionary<string, int>();
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			HttpListenerRequest request = context.Request;
			string asked = Uri.UnescapeDataString(request.Url.AbsolutePath);
			int status = 404;
			byte[] answer = new byte[0];
			Match level = Regex.Match(asked, @"^/levels/([^/\\]+)\.txt$");
			if (request.HttpMethod == "POST" && asked == "/uploader_simple.php")
			{
				string name = Store(request, levels);
				status = name == null ? 400 : 200;
				answer = Encoding.UTF8.GetBytes(name == null ? "No file" : "The file " + name + " has been uploaded");
			}
			else if (request.HttpMethod == "GET" && level.Success)
			{
				string code = level.Groups[1].Value, file = Path.Combine(levels, code + ".txt");
				if (File.Exists(file))
				{
					status = 200;
					answer = File.ReadAllBytes(file);
					downloads[code] = downloads.GetValueOrDefault(code) + 1;
				}
				else if (code == "topbest")
				{
					status = 200;
					answer = Encoding.UTF8.GetBytes(string.Concat(Directory.GetFiles(levels, "*.txt")
						.Select(Path.GetFileNameWithoutExtension)
						.Select(c => (code: c, n: downloads.GetValueOrDefault(c)))
						.OrderByDescending(c => c.n).ThenBy(c => c.code, StringComparer.Ordinal)
						.Select(c => c.code + ";" + c.n + "\n")));
				}
			}
			Console.WriteLine("[LevelServer] " + request.HttpMethod + " " + asked + " " + status);
			context.Response.StatusCode = status;
			context.Response.OutputStream.Write(answer);
			context.Response.Close();
		}
	}

	/// <summary>Stores the multipart part named `file` that carries a file name; gives that name, or null if there is none.</summary>
	static string Store(HttpListenerRequest request, string levels)
	{
		Match boundary = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)\"?");
		if (!boundary.Success) return null;
		MemoryStream body = new MemoryStream();
		request.InputStream.CopyTo(body);
		// Latin-1 keeps one char a byte, so the file's bytes come back as they were sent.
		string text = Encoding.Latin1.GetString(body.ToArray());
		foreach (string part in text.Split("--" + boundary.Groups[1].Value))
		{
			int end = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
			if (end < 0) continue;
			string headers = part.Substring(0, end);
			Match name = Regex.Match(headers, "filename=\"?([^\";\r\n]+)\"?");
			if (!Regex.IsMatch(headers, "[; ]name=\"?file\"?(;|\r|$)", RegexOptions.Multiline) || !name.Success) continue;
			string file = Path.GetFileName(name.Groups[1].Value);
			if (file.Length == 0 || file == "..") return null;
			string data = part.Substring(end + 4);
			if (data.EndsWith("\r\n")) data = data.Substring(0, data.Length - 2);
			File.WriteAllBytes(Path.Combine(levels, file), Encoding.Latin1.GetBytes(data));
			return file;
		}
		return null;
	}
}
