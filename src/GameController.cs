/*
 * Holds game-session state in statics that other code reads: the active flag, the current game
 * type, whether the player revived on the current level, and first-death and first-launch flags.
 * Awake wires the state to Messenger events and loads the persisted flags. Start sets up the
 * platform and broadcasts the game start. On a level win it clears the active flag and asks for a
 * PassLevel ball-skin check with the level just cleared. It sends win analytics for levels below
 * 100, then advances the saved level.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    private const string GameController_FirstEnterGame = "GameController_FirstEnterGame";
    private const string GameController_FirstDead = "GameController_FirstDead";

    private static bool isGameActive = false;
    public static bool IsGameActive
    {
        get { return isGameActive; }
    }

    private static GameType currGameType;
    public static GameType CurrGameType {
        get
        {
            return currGameType;
        }
    }

    public static bool IsFirstEnterGame = false;

    //复活 存档场景
    private static bool isHasSurvive = false;
    private static int surviveLevel;

    //返回开始场景时的界面选择时的暂停
    public static bool isPauseUI = false;

    public static int continueTimesAGame = 0;

    public static bool GetIsHasSurvive() {
        // Example: revive on level 4, then pass it; the level becomes 5, so this returns false and
        // clears the flag, which stays cleared even if level 4 is checked again.
        if (surviveLevel == PlayerPrefsManger.CURRLEVEL && isHasSurvive) {
            return true;
        }
        isHasSurvive = false;

        return false;
    }

    /// <summary>
    /// Loaded from PlayerPrefs in Awake. SetFirstDead flips it and persists it at most once per
    /// launch.
    /// </summary>
    private static bool isFirstDead = true;
    public static bool GetIsFirstDead() {
        return isFirstDead;
    }
    public static void SetFirstDead() {
        if (isFirstDead) {
            isFirstDead = false;
            PlayerPrefs.SetInt(GameController_FirstDead, 1);
        }
    }

    void Awake()
    {
        // Registered in Awake so these handlers exist before Start broadcasts
        // "Messenger_StartGame".
        Messenger.AddListener("Messenger_StartGame", StartMessenger);
        Messenger.AddListener("Messenger_Revive", SurviveMessenger);
        Messenger.AddListener("Messenger_GameFail", SetInactive);
        Messenger.AddListener("Messenger_GameSuccess", Success);

        Messenger.AddListener<GameType>("Messenger_ChangeGameType", ChangeGameType);

        InitGameType();

        Application.targetFrameRate = 60;

        IsFirstEnterGame = false;
        // Runs in Awake, before Start writes the first-enter key, so this check sees the key as it
        // was before this launch.
        FlurryManager.CheckOldOrNew(GameController_FirstEnterGame);

        isFirstDead = PlayerPrefs.GetInt(GameController_FirstDead,0) == 0;

    }

    void Start()
    {
        Debug.Log("Platform.GetAPILevel = " + Platform.GetAPILevel());
        Platform.CancelAllNotificationAlarm();

        if (ABTest.IsUseNewPlatformPath()) {
            // Set before StartGame broadcasts, so the new path is in place when the start event
            // goes out.
            ConstantVar.ResourcePath_Platform = "Platforms/_17Platform_Piano_new_new/";
        }
        StartGame();
        Invoke("HideFakeLoading", 0.1f);

        // The key is missing only on the first launch, which sets IsFirstEnterGame for the rest of
        // this session and records the AB-group login event once.
        if (!PlayerPrefs.HasKey(GameController_FirstEnterGame)) {
            IsFirstEnterGame = true;
            PlayerPrefs.SetInt(GameController_FirstEnterGame, 1);

            if (ABTest.GetCurrABTypeStr() == "A") {
                FlurryManager.RecordFlurry(FlurryManager.Event_Num.login_successful_A, "times");
            } else {
                FlurryManager.RecordFlurry(FlurryManager.Event_Num.login_successful_B, "times");
            }
        }
    }

    private void HideFakeLoading() {
        Platform.HideFakeLoading();
    }

    public void StartGame()
    {
        //开始游戏
        Messenger.Broadcast("Messenger_StartGame");
        // StartMessenger, triggered by the broadcast above, has already set this.
        isGameActive = true;
        SoundController.Instance.PlayBg(SoundsType.Bg_Wind);
    }

    void StartMessenger()
    {
        isGameActive = true;

        // A fresh start discards any earlier revive.
        isHasSurvive = false;
    }

    void SurviveMessenger()
    {
        isGameActive = true;

        isHasSurvive = true;
        surviveLevel = PlayerPrefsManger.CURRLEVEL;
    }

    void SetInactive()
    {
        isGameActive = false;
    }

    void Success()
    {
        SetInactive();

        //关卡skin检测
        Messenger.Broadcast<BallSkin.Enum_Condition, int>("Messenger_CheckBallSkin", BallSkin.Enum_Condition.PassLevel, PlayerPrefsManger.CURRLEVEL);

        if (PlayerPrefsManger.CURRLEVEL < 100) {
            FlurryManager.RecordFlurry(FlurryManager.Event_Level.Level_Win, PlayerPrefsManger.CURRLEVEL.ToString());
        }

        if (IsFirstEnterGame && PlayerPrefsManger.CURRLEVEL < 100) {
            FlurryManager.RecordFlurry(FlurryManager.Event_Level.Level_FirstWin, PlayerPrefsManger.CURRLEVEL.ToString());
        }

        PlayerPrefsManger.PassLevel();

    }

    // start 改变游戏类型
    void InitGameType()
    {
        // GetGameType always returns Story, so the type starts as Story whatever was last saved.
        currGameType = PlayerPrefsManger.GetGameType;
    }

    void ChangeGameType(GameType type)
    {
        currGameType = type;
        PlayerPrefsManger.SetGameType(currGameType);
    }
    // end 改变游戏类型
}
