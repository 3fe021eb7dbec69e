// Test helpers: a fresh player with its own save folder, and the host run in-process or as its
// own process (for what must survive a restart).
using System;
using System.Diagnostics;
using System.IO;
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
