using System.Collections.Generic;

/// <summary>
/// One ball skin of Resources/Data/BallSkin.txt. Free skins list no condition.
/// </summary>
public class BallSkin {

	public enum Enum_Condition {
		PassLevel,
		BestScore_Story,
		BestScore_Endless,
		LoginDay,
	}

	public int id;
	// Prefab name under Resources/Ball/.
	public string prefab;
	// The count a condition must reach: a level passed, a best score or login days.
	public int value;
	public List<Enum_Condition> conditions = new List<Enum_Condition> ();

	public List<Enum_Condition> GetConditions ()
	{
		return conditions;
	}
}
