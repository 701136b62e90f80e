/*
 * Loads tab-separated text assets from Resources into static dictionaries, filling each one on its
 * first request and serving it from memory afterwards. ReadRows turns a file into column arrays,
 * and both lookups parse columns by position. An unknown id throws KeyNotFoundException; a
 * repeated id in a file makes Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's tab-separated data files under Resources/Data (first line a header) once.
/// </summary>
public class DataManager {

	static Dictionary<int, BallSkin> ballSkinDict;
	static Dictionary<int, StageStory> stageStoryDict;

	public static Dictionary<int, BallSkin> GetBallSkinDataDict ()
	{
		if (ballSkinDict == null) {
			ballSkinDict = new Dictionary<int, BallSkin> ();
			foreach (string[] row in ReadRows ("Data/BallSkin")) {
				BallSkin skin = new BallSkin ();
				skin.id = int.Parse (row [0]);
				skin.prefab = row [1];
				skin.value = int.Parse (row [2]);
				// "-" for a free skin
				if (row [3] != "-") {
					skin.conditions.Add ((BallSkin.Enum_Condition)Enum.Parse (typeof(BallSkin.Enum_Condition), row [3]));
				}
				ballSkinDict.Add (skin.id, skin);
			}
		}
		return ballSkinDict;
	}

	public static BallSkin GetBallSkinByID (int id)
	{
		return GetBallSkinDataDict () [id];
	}

	public static StageStory GetStageStoryByID (int level)
	{
		if (stageStoryDict == null) {
			stageStoryDict = new Dictionary<int, StageStory> ();
			foreach (string[] row in ReadRows ("Data/StageStory")) {
				StageStory story = new StageStory ();
				story.chat02 = row [1];
				story.chat03 = row [2];
				stageStoryDict.Add (int.Parse (row [0]), story);
			}
		}
		return stageStoryDict [level];
	}

	static List<string[]> ReadRows (string path)
	{
		List<string[]> rows = new List<string[]> ();
		string[] lines = Resources.Load<TextAsset> (path).text.Split ('\n');
		// Starts at 1 to skip the header; blank lines, such as the one after a final newline, are
		// dropped below.
		for (int i = 1; i < lines.Length; i++) {
			// Files saved with CRLF endings would otherwise leave "PassLevel\r" in the last
			// column, which Enum.Parse rejects.
			string line = lines [i].TrimEnd ('\r');
			if (line.Length > 0) {
				rows.Add (line.Split ('\t'));
			}
		}
		return rows;
	}
}

/// <summary>
/// The chat lines shown after a level; "NULL" ends the chat.
/// </summary>
public class StageStory {
	public string chat02;
	public string chat03;
}
