/*
 * Decides when to prompt for an app rating from data kept in PlayerPrefs: the first launch time,
 * accumulated play time, the prompt count and whether the rate button was pressed. Awake loads
 * this state and starts a 5-second repeating play-time counter unless the 5-hour total is already
 * met. CheckCondition returns true at most once per persisted condition, and only with network
 * access, before the button event and while the show limit is not exceeded.
 */
using UnityEngine;
using System;

public class RateController : MSingleton<RateController>
{
    //第一次下载时间 15小时
    private bool isMeetDownLoadTimeCondition;

    //游戏时间 5小时
    private float playTime;
    private bool isMeetPlayTimeCondition;

    //弹出次数 2次
    private bool isMeetShowTimesCondition = true;

    private int showTimes;
    private bool isClickRateBtn;

    //触发周期时间
    private const float invokeTime = 5;

    //达到条件 接受
    private bool isCompletedCondition_1;
    //达到条件 游戏评价
    private bool isCompletedCondition_2;
    //达到条件 触发时间
    private bool isCompletedCondition_3;

    private const string Rate_FirstLoadTime = "Rate_FirstLoadTime";
    private const string Rate_PlayTime = "Rate_PlayTime";
    private const string Rate_ShowTimes = "Rate_ShowTimes";
    private const string Rate_IsClickRateBtn = "Rate_IsClickRateBtn";

    //15小时
    private const float DownloadTime = 15 * 60 * 60 ;

    /// <summary>
    /// Score threshold for the third condition, met by either the current score or the best story
    /// score.
    /// </summary>
    private const int scoreCondition = 30000;

    //5小时
    private const float PlayTime = 5 * 60 * 60;
    //2次
    private const int ShowTimes = 2;


    /// <summary>
    /// Splits the stored first-load time, saved as year, month, day, hour, minute and second joined
    /// by colons without padding.
    /// </summary>
    private char[] sep = new char[] { ':' };

    //达到条件提示时候保存
    private const string PP_IsCompletedCondition_1 = "PP_IsCompletedCondition_1";
    private const string PP_IsCompletedCondition_2 = "PP_IsCompletedCondition_2";
    private const string PP_IsCompletedCondition_3 = "PP_IsCompletedCondition_3";

    void Awake()
    {
        base.Awake();
        //第一次 加载时候保存时间
        if (!PlayerPrefs.HasKey(Rate_FirstLoadTime))
        {
            // Only the first launch writes this time, and the field order must match the parsing
            // in CheckLoadTime.
            PlayerPrefs.SetString(Rate_FirstLoadTime, 
                DateTime.Now.Year + ":" +
                DateTime.Now.Month + ":" +
                DateTime.Now.Day+ ":" + 
                DateTime.Now.Hour + ":" +
                DateTime.Now.Minute + ":" +
                DateTime.Now.Second);
        }
        else
        {
            CheckLoadTime();
        }

        //加载游戏时间记录
        playTime = PlayerPrefs.GetFloat(Rate_PlayTime, 0);
        if (playTime >= PlayTime)
        {
            isMeetPlayTimeCondition = true;
        }
        else
        {
            // Adds 5 s of play every 5 s while this component runs, so reaching 5 hours takes 3600
            // ticks.
            InvokeRepeating("UpdatePlayTime", invokeTime, invokeTime);
        }

        //加载弹出次数
        showTimes = PlayerPrefs.GetInt(Rate_ShowTimes, 0);
        // Eligibility is lost only above the limit: a stored count of 3 blocks prompts, while 2
        // does not.
        if (showTimes > ShowTimes)
        {
            isMeetShowTimesCondition = false;
        }

        //加载是否已经点击评分
        isClickRateBtn = PlayerPrefs.GetInt(Rate_IsClickRateBtn, 0) == 1;

        //已评分或者已达最高弹出次数  则停止更新游戏时间  效率
        if (isClickRateBtn || !isMeetShowTimesCondition)
        {
            // Awake may have just started the counter, so it is cancelled again when rating is no
            // longer possible. Otherwise the button listener is added.
            CancelInvoke("UpdatePlayTime");
        }
        else
        {
            Messenger.AddListener("Messenger_ClickRateBtn", ClickRate);
        }

        isCompletedCondition_1 = PlayerPrefs.GetInt(PP_IsCompletedCondition_1, 0) == 1;
        isCompletedCondition_2 = PlayerPrefs.GetInt(PP_IsCompletedCondition_2, 0) == 1;
        isCompletedCondition_3 = PlayerPrefs.GetInt(PP_IsCompletedCondition_3, 0) == 1;
    }

    private void CheckLoadTime()
    {
        // Once met, the flag stays set and the stored time is no longer parsed; the threshold is
        // 15 hours, or 54000 s.
        if (isMeetDownLoadTimeCondition) return;
        //获取加载游戏时间
        string beforeTime = PlayerPrefs.GetString(Rate_FirstLoadTime);
        string[] time = beforeTime.Split(sep);
        // int.Parse throws on a non-numeric field and indexing throws if fewer than six fields are
        // stored. Both timestamps come from local DateTime.Now.
        int year1 = int.Parse(time[0]);
        int month1 = int.Parse(time[1]);
        int day1 = int.Parse(time[2]);
        int hour1 = int.Parse(time[3]);
        int minute1 = int.Parse(time[4]);
        int second1 = int.Parse(time[5]);
        //设置下载时间
        DateTime old = new DateTime(year1, month1, day1, hour1, minute1, second1);
        TimeSpan s = DateTime.Now.Subtract(old);

        if (s.TotalSeconds >= DownloadTime) isMeetDownLoadTimeCondition = true;
    }

    private void UpdatePlayTime()
    {
        if (isMeetPlayTimeCondition) return;
        // Each tick adds the whole interval and saves at once, so at most about 5 s of play goes
        // unrecorded on exit.
        playTime += invokeTime;
        PlayerPrefs.SetFloat(Rate_PlayTime, playTime);
        if (playTime >= PlayTime)
        {
            isMeetPlayTimeCondition = true;
            CancelInvoke("UpdatePlayTime");
        }
    }

    private void ClickRate()
    {
        // The listener removes itself so later button events do nothing. The persisted flag makes
        // Awake skip the listener on later launches.
        isClickRateBtn = true;
        CancelInvoke("UpdatePlayTime");
        PlayerPrefs.SetInt(Rate_IsClickRateBtn, 1);
        Messenger.RemoveListener("Messenger_ClickRateBtn", ClickRate);
    }

    //成功时弹出
    //达成3个条件之一弹出界面
    public bool CheckCondition()
    {
        if (!Platform.CheckNetworkAccess())
        {
            return false;
        }
        // Players who have rated or are past the show limit never get the prompt.
        if (isClickRateBtn || !isMeetShowTimesCondition) return false;
        CheckLoadTime();

        // Conditions are tried in order and the first newly met one wins. A player past level 5
        // with 5 hours of play therefore gets two prompts on separate calls.
        if (!isCompletedCondition_1 &&
             PlayerPrefsManger.CURRLEVEL > 5)
        {
            isCompletedCondition_1 = true;
            PlayerPrefs.SetInt(PP_IsCompletedCondition_1, 1);
            return true;
        }

        if (!isCompletedCondition_2 &&
        isMeetPlayTimeCondition)
        {
            isCompletedCondition_2 = true;
            PlayerPrefs.SetInt(PP_IsCompletedCondition_2, 1);
            return true;
        }

        if (!isCompletedCondition_3)
        {
            if (UIFrame.UIManager.Instance.GetCurrScore() >= scoreCondition ||
                PlayerPrefsManger.BESTSCORE_STORY >= scoreCondition)
            {
                isCompletedCondition_3 = true;
                PlayerPrefs.SetInt(PP_IsCompletedCondition_3, 1);
                return true;
            }
        }

        return false;
    }

}
