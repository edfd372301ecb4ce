// The host: plays Unity's part for the game's scripts. It registers the placeholder assets and the
// scene builders, loads Title, then runs the commands that the README lists, read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Title");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Runs one command line; a failed command is reported and the next one runs.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(words[0] == "send" ? 3 : 2));
		try {
			switch (words[0]) {
				case "": case "#": break;
				case "load": Scenes.Load(words[1], words.Length > 2 ? words[2] : "UserDataEmitter"); break;
				case "frames": Engine.RunFrames(int.Parse(words[1])); break;
				case "touch": Engine.Touch(float.Parse(words[1]), float.Parse(words[2])); break;
				case "send": Find(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(rest) : null); break;
				case "type": Find(words[1]).GetComponent<UIInput>().value = rest; break;
				case "dump": foreach (GameObject root in Engine.Roots()) if (root != Scenes.assets) Dump(root, ""); break;
				default: if (!words[0].StartsWith("#")) Console.WriteLine("unknown command: " + line); break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + line + ": " + e.Message);
		}
	}

	private static object Argument(string text)
	{
		int number;
		if (int.TryParse(text, out number)) return number;
		string[] parts = text.Split(',');
		return parts.All(part => int.TryParse(part, out number)) ? (object)parts.Select(int.Parse).ToArray() : text;
	}

	/// <summary>Every object in tree order, active or not, the placeholder assets aside.</summary>
	public static List<GameObject> Objects()
	{
		var found = new List<GameObject>();
		Action<GameObject> walk = null;
		walk = go => {
			found.Add(go);
			for (int i = 0; i < go.transform.childCount; i++) walk(go.transform.GetChild(i).gameObject);
		};
		foreach (GameObject root in Engine.Roots()) {
			if (root != Scenes.assets) walk(root);
		}
		return found;
	}

	/// <summary>NAME or NAME:K, the K-th object of that name from 0.</summary>
	public static GameObject Find(string target)
	{
		int colon = target.LastIndexOf(':');
		string name = colon < 0 ? target : target.Substring(0, colon);
		int index = colon < 0 ? 0 : int.Parse(target.Substring(colon + 1));
		return Objects().Where(go => go.name == name).ElementAt(index);
	}

	private static void Dump(GameObject go, string indent)
	{
		string text = indent + go.name + (go.activeSelf ? "" : " (inactive)");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) text += " label \"" + label.text + "\"";
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) text += " sprite " + sprite.spriteName + " " + sprite.color;
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) text += " texture " + texture.mainTexture.width + "x" + texture.mainTexture.height;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) text += button.isEnabled ? " button enabled" : " button disabled";
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null) text += " size " + widget.width + "x" + widget.height;
		Console.WriteLine(text + " at " + go.transform.localPosition + " scale " + go.transform.localScale);
		for (int i = 0; i < go.transform.childCount; i++) Dump(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
