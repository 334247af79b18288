// Stand-in for the game's own server: a small HTTP server on 127.0.0.1 that answers a GET of
// /name with the file name.json of its folder (stubs/api/, copied beside the build).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string folder;

	/// <summary>The base address, ending in "/".</summary>
	public string Address { get; }

	public GameServer(string folder = null)
	{
		this.folder = folder ?? Path.Combine(AppContext.BaseDirectory, "api");
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Address);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath) + ".json");
			bool found = File.Exists(file);
			context.Response.StatusCode = found ? 200 : 404;
			if (found)
			{
				context.Response.ContentType = "application/json";
				byte[] body = File.ReadAllBytes(file);
				await context.Response.OutputStream.WriteAsync(body);
			}
			context.Response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
