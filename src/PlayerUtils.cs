/*
 * Stores level progress in PlayerPrefs as one comma-joined string. Save appends each Player's four
 * fields, and Load always rebuilds exactly 110 Players from their positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerUtils {
	//Save Load Player Data;
	string KEY_DATA = "DATA";

	string data = string.Empty;
	string[] dataSplit;
	Player p;
	public void Save(List<Player> Maps)
	{
		data = string.Empty;
		foreach(Player p in Maps)
		{
			data += p.ToSaveString();
		}		
		PlayerPrefs.SetString(KEY_DATA, data);
	}

	public List<Player> Load()
	{
		List<Player> result = new List<Player>();
		string res = PlayerPrefs.GetString(KEY_DATA, string.Empty);
		dataSplit = res.Split(',');
		for(int i = 0; i < 110; ++i) 
		{
			p = new Player();
			p.Level = i + 1;
			p.Name = (i+1).ToString();
			// Level i reads indices 4i to 4i+3, so i = 2 uses 8 to 11. Levels with no saved data
			// keep their defaults, with Locked set to true.
			if(i * 4 + 3 < dataSplit.Length && dataSplit[i * 4] != string.Empty)
			{
				p.Locked = bool.Parse(dataSplit[i * 4]);
				p.Stars = int.Parse(dataSplit[i * 4 + 1]);
				p.HightScore = int.Parse(dataSplit[i * 4 + 2]);
				p.Background = int.Parse(dataSplit[i * 4 + 3]);
			}
			result.Add(p);
		}
		return result;
	}
}
