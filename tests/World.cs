// Test helpers: a fresh player with its own save folder, the host run in-process or as its own
// process (for what must survive a restart), and the stand-in highscore server.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	/// <summary>A fresh engine with an empty save folder, in the language a fresh start has.</summary>
	public static string Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Language.SwitchLanguage(LanguageCode.EN);
		UnityEngine.Random.InitState(0);
		Application.persistentDataPath = dir;
		return dir;
	}

	/// <summary>Starts the host in this process on a save folder (a new one if none is given).</summary>
	public static Host.Session Start(StringWriter output, string saveDir = null)
	{
		var session = new Host.Session(output) { SaveDir = saveDir ?? Fresh() };
		session.Start();
		return session;
	}

	/// <summary>Runs the host as its own process with these commands and returns what it printed.</summary>
	public static string RunHost(string saveDir, string commands)
	{
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --save \"" + saveDir + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		using (var p = Process.Start(info))
		{
			p.StandardInput.Write(commands);
			p.StandardInput.Close();
			string text = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return text;
		}
	}
}

/// <summary>The stand-in highscore server as its own process (its dll is copied beside the tests), on a free port or the one
/// given; killed on Dispose.</summary>
public sealed class HighscoreServer : IDisposable
{
	readonly Process process;
	public readonly string Url;
	public HighscoreServer(int port = 0)
	{
		port = port > 0 ? port : FreePort();
		process = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "HighscoreServer.dll") + "\" --port " + port) { RedirectStandardOutput = true, UseShellExecute = false });
		while (!process.StandardOutput.ReadLine().StartsWith("listening on")) { }
		Url = "http://127.0.0.1:" + port + "/php/highscore.php";
	}
	public void Dispose() { process.Kill(); process.WaitForExit(); }

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
