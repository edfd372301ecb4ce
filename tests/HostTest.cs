using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host's commands on the host's scenes, with saved data that each test sets.</summary>
public abstract class HostTest
{
	static HostTest()
	{
		Scenes.Register();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	/// <summary>What the commands print.</summary>
	protected static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			Run(lines);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}

	protected static bool Active(string name)
	{
		return Host.Find(name).activeInHierarchy;
	}

	protected static int Count(string name)
	{
		return Host.Objects().Count(go => go.name == name);
	}

	protected static void SaveData(params string[] lines)
	{
		File.WriteAllLines(Application.persistentDataPath + "/savedata.txt", lines);
	}
}
