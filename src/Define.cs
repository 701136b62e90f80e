/*
 * Shared enums and delegate types used across the game: sound and theme identifiers, UI screen
 * kinds, light-point modes, game modes, piano variants, and callback signatures taking zero to
 * three typed arguments.
 */
using UnityEngine;

//声音的类型
public enum SoundsType
{
    Bg_Wind = 0,	
    Drop_Leaf, 		
    Dead, 		
    SpeedUp_Fire,
    Break_Crush,	
    Win,
	Button,	
	Break_Break,
	piano_01,		
	piano_02,	
	piano_03,	
	piano_04,	
	piano_05,	
	piano_06,	
	piano_07,
}

/// <summary>
/// The values are set explicitly and do not follow declaration order: piano is 0 and Glow01 is 13,
/// so casting an int to ThemeType depends on these numbers, not on position.
/// </summary>
public enum ThemeType
{
    Glow01 = 13,
    Horse01 = 1,
    BasketBall01 = 2,
    Glow02 = 3,
    football01 = 4,
    BasketBall02 = 5,
	BasketBall03 = 6,
	football02 = 7,
	baseball01 = 8,
	billiardball = 9,
	bowlingBall = 10,
    neonLight = 11,
    lava = 12,
    piano = 0,
    SnowMountain = 14,
    Food = 15,
    BasketBall04 = 16,
    BasketBall05 = 17,
    Golf = 18,
}

//游戏界面的类型
public enum UIForm 
{
    GameUI,
    DeadUI,
    SuccessUI,
    BallUI,
    BallStateUI,
    RateUI,
    QuitUI,
    TransitionUI,
}


public enum LightPoint
{
    None = 0,
    Type01 = 1,
    Type02 = 2,
}

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void StateChangeListener(Doodle.UIWindowBase currentState);

public delegate void XEventListener(string name, int id);
public delegate void OnPurcasePackageSuccess(string skuId);

public interface OnButtonClickListener
{
    void OnButtonClick(string buttonName, int buttonId);
}

public enum GameType
{
    Story = 0,
    Endless,
    TimeLimit,
}

/// <summary>
/// PianoType values run from 1 to 7, while SoundsType.piano_01 is 8, so a value cannot be cast
/// directly from one enum to the other.
/// </summary>
public enum PianoType
{
    piano_01 = 1,
    piano_02 = 2,
    piano_03 = 3,
    piano_04 = 4,
    piano_05 = 5,
    piano_06 = 6,
    piano_07 = 7,
}
