using UnityEngine;

/// <summary>
/// The theme picked on the select screen and the scene's effect switches.
/// </summary>
public class ThemeManager : MSingleton<ThemeManager> {

	public bool IsShowPlatformEffect = true;
	public bool IsShowDropEffect = true;

	public ThemeType themeType {
		get { return ChangeScene.themeType; }
	}
}
