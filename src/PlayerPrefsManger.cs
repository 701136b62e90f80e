/*
 * Wraps PlayerPrefs keys for level, best scores, game type, selected ball, per-ball progress and
 * the last date. Ball data and dates are stored as text joined with " : " and read back by
 * splitting on ':'. Saving a new best score broadcasts a ball-skin check with the saved value.
 */
using UnityEngine;

public class PlayerPrefsManger : MonoBehaviour
{
    private static char[] ballDataSep = new char[] { ':' };

    public static int CURRLEVEL
    {
        // Defaults to level 1 when nothing has been saved.
        get { return PlayerPrefs.GetInt("PlayerPrefs_CurrLevel", 1); }
    }

    public static void PassLevel()
    {
        PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", CURRLEVEL+1);
    }

	//story
    public static int BESTSCORE_STORY {
        get { return PlayerPrefs.GetInt("PlayerPrefs_BestScore", 0); }
    }

    public static void SetBestScore_story(int score) {
        // Only a strictly higher score is saved, and the broadcast reads the value back after it
        // has been stored.
        if (score > BESTSCORE_STORY) {
            PlayerPrefs.SetInt("PlayerPrefs_BestScore", score);
            Messenger.Broadcast<BallSkin.Enum_Condition, int>("Messenger_CheckBallSkin", BallSkin.Enum_Condition.BestScore_Story, BESTSCORE_STORY);
        }
    }


	//endless
    public static int BESTSCORE_Endless {
        get { return PlayerPrefs.GetInt("PlayerPrefs_EndlessBestScore", 0); }
    }

    public static void SetBestScore_Endless(int score) {
        if (score > BESTSCORE_Endless) {
            PlayerPrefs.SetInt("PlayerPrefs_EndlessBestScore", score);
            Messenger.Broadcast<BallSkin.Enum_Condition, int>("Messenger_CheckBallSkin", BallSkin.Enum_Condition.BestScore_Endless, BESTSCORE_Endless);
        }
    }

	
    public static int GetCurrBestScore() {
        if (GameController.CurrGameType == GameType.Story) {
            return BESTSCORE_STORY;

        } else {
            return BESTSCORE_Endless;
        
        }
    }



    //gametype
    public static GameType GetGameType
    {
        get {
            // Always returns Story; the value written by SetGameType is not read here.
            return GameType.Story;
        }
    }
    public static void SetGameType(GameType type)
    {
        PlayerPrefs.SetInt("PlayerPrefs_CurrGameType", (int)type);
    }


    //ball
    public static int GetBallID {
        // -1 means no ball has been selected yet; BallsManager treats that as the first launch.
        get { return PlayerPrefs.GetInt("PlayerPrefs_CurrBallID", -1); }
    }

    public static void SetBallID(int ballID) {
        PlayerPrefs.SetInt("PlayerPrefs_CurrBallID", ballID);
    }

    public static BallData GetBallData(int ballID) {
        // Example: "7 : true" splits into "7 " and " true", and int.Parse and bool.Parse accept
        // the surrounding spaces. A missing key uses "0 : false", which gives progress 0 and not
        // completed.
        string[] ballParams = PlayerPrefs.GetString("PlayerPrefs_BallData" + ballID, "0 : false").Split(ballDataSep, System.StringSplitOptions.RemoveEmptyEntries);

        

        return new BallData(int.Parse(ballParams[0]), bool.Parse(ballParams[1]));
    }
    public static void SetBallData(int ballID, BallData balldata) {


        // The " : " separator must stay in step with the parsing in GetBallData.
        PlayerPrefs.SetString("PlayerPrefs_BallData" + ballID, balldata.process + " : " + balldata.isCompleted.ToString());
    }


	//datetime
    public static DateTimeData GetLastDateTime() {
        string lastTime = PlayerPrefs.GetString("PlayerPrefs_LastDateTime", string.Empty);

        // An empty string means no date has been saved, which returns a date of 0, 0, 0.
        if (lastTime != string.Empty) {
            string[] timeParams = lastTime.Split(ballDataSep, System.StringSplitOptions.RemoveEmptyEntries);
            return new DateTimeData(int.Parse(timeParams[0]), int.Parse(timeParams[1]), int.Parse(timeParams[2]));

        }

        return new DateTimeData(0, 0, 0);
    }
    public static void SetLastDateTime(DateTimeData data) {
        // Stored in year, month, day order, matching the parse order in GetLastDateTime.
        PlayerPrefs.SetString("PlayerPrefs_LastDateTime", data.GetYear + " : " + data.GetMonth + " : " + data.GetDay);
    }

}
