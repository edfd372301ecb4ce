using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key. An unknown key is returned as it is.
/// </summary>
public class LocalizationManager
{
	public static readonly LocalizationManager Instance = new LocalizationManager();

	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		// {0} is the total score and {1} its rank.
		{ "FacebookDefaultMessage", "I scored {0} points and ranked {1} at the fireworks show!" },
		{ "TwitterDefaultMessage", "Fireworks score: {0}, rank {1}!" },
		{ "UnlockAllHanabi", "Unlock all fireworks" },
		{ "RemoveAd", "Remove ads" },
	};

	public string Localize( string key )
	{
		string text;
		return texts.TryGetValue( key, out text ) ? text : key;
	}
}
