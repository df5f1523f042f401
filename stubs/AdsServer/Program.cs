// Stand-in for the ads server: serves the files of a folder by request path over HTTP, also to proxy-style requests (absolute URLs).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class AdsServer
{
	readonly string folder;
	readonly TcpListener listener;

	public int Port { get; private set; }

	AdsServer(string folder, int port)
	{
		this.folder = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// Starts serving on 127.0.0.1:port (0: any free port) on a background thread.
	public static AdsServer Start(string folder, int port)
	{
		AdsServer server = new AdsServer(folder, port);
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Stop() { listener.Stop(); }

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			ThreadPool.QueueUserWorkItem(_ => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			// "GET /path HTTP/1.1", or through a proxy "GET http://host/path HTTP/1.1".
			string target = request.Length > 1 ? request[1] : "/";
			if (!target.StartsWith("/"))
				target = new Uri(target).AbsolutePath;
			string file = Path.Combine(folder, Uri.UnescapeDataString(target.Split('?')[0]).TrimStart('/'));
			bool found = request[0] == "GET" && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found\n");
			string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: " + (found ? ContentType(file) : "text/plain")
				+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			Console.WriteLine(request[0] + " " + target + " " + (found ? 200 : 404));
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(body);
		}
	}

	static string ContentType(string file)
	{
		switch (Path.GetExtension(file).ToLowerInvariant())
		{
			case ".xml": return "text/xml";
			case ".png": return "image/png";
			case ".jpg": case ".jpeg": return "image/jpeg";
			case ".txt": return "text/plain";
			default: return "application/octet-stream";
		}
	}

	static void Main(string[] args)
	{
		if (args.Length < 1) { Console.WriteLine("usage: AdsServer <folder> [port]"); return; }
		AdsServer server = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
		Console.WriteLine("Serving " + server.folder + " on http://127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
