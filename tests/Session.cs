using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One engine, one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start program's scene and typed commands, with a settings file of the test's own.</summary>
class Session
{
	public string itsPath;
	public Host itsHost;
	StringWriter itsOut = new StringWriter();


	public Session(string theName, params string[] theSettings)
	{
		itsPath = Path.Combine(Path.GetTempPath(), "game-test-" + theName + ".txt");
		File.WriteAllLines(itsPath, theSettings);
		Environment.SetEnvironmentVariable("PLAYER_PREFS_PATH", itsPath);
		Scene.Build();
		itsHost = new Host(itsOut);
	}


	/// <summary>Types the commands and gives what they printed.</summary>
	public string Type(params string[] theCommands)
	{
		itsOut.GetStringBuilder().Clear();
		foreach (string theCommand in theCommands)
			itsHost.Command(theCommand);
		return itsOut.ToString();
	}


	/// <summary>The screen after one more frame.</summary>
	public string Screen() => Type("wait 0.02", "show");


	public string Saved(string theKey) => File.ReadLines(itsPath).Select(l => l.Split('=')).FirstOrDefault(p => p[0] == theKey)?[1];


	public static T Find<T>(string theName) where T : Component => GameObject.Find(theName).GetComponent<T>();
}
