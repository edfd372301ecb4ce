using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Saved data in one text file under persistentDataPath, one "section.key=value" line each. Every
/// SaveInt writes the file at once; SceneController.Init reads it.
/// </summary>
public class SaveDataManager
{
	private static SaveDataManager instance;

	private Dictionary<string, string> values = new Dictionary<string, string>();

	public static SaveDataManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new SaveDataManager();
			}
			return instance;
		}
	}

	private string FilePath
	{
		get { return Application.persistentDataPath + "/savedata.txt"; }
	}

	public void Load()
	{
		values.Clear();
		if ( !File.Exists( FilePath ) )
		{
			return;
		}
		foreach ( string line in File.ReadAllLines( FilePath ) )
		{
			int separator = line.IndexOf( '=' );
			if ( separator > 0 )
			{
				values[ line.Substring( 0, separator ) ] = line.Substring( separator + 1 );
			}
		}
	}

	/// <summary>
	/// 0 when the key was never saved.
	/// </summary>
	public int GetInt( string section, string key )
	{
		string value;
		return values.TryGetValue( section + "." + key, out value ) ? int.Parse( value ) : 0;
	}

	public void SaveInt( string section, string key, int value )
	{
		values[ section + "." + key ] = value.ToString();
		List<string> lines = new List<string>();
		foreach ( KeyValuePair<string, string> pair in values )
		{
			lines.Add( pair.Key + "=" + pair.Value );
		}
		File.WriteAllLines( FilePath, lines );
	}
}
