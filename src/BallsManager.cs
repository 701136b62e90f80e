/*
 * Tracks unlock progress for ball skins and picks the selected ball at launch. Awake indexes every
 * skin whose saved data is not completed under each of its unlock conditions, and it subscribes to
 * "Messenger_CheckBallSkin" only if that index has any entries. Start runs after Awake. On first
 * launch it saves IDs 1 to 15 as completed and selects ID 1; otherwise it re-announces the saved
 * selection. Each condition event updates saved progress for the indexed skins, and any skin that
 * reaches its target value is completed and announced.
 */
using UnityEngine;
using System.Collections.Generic;


public class BallsManager : MonoBehaviour{

    /// <summary>
    /// ID saved and broadcast as the selection when no ball ID has been stored yet.
    /// </summary>
    private const int firstID = 1;

    /// <summary>
    /// Maps each unlock condition to the IDs of skins still waiting on it. It is built once in
    /// Awake, so an entry can go stale once its skin is completed.
    /// </summary>
    private Dictionary<BallSkin.Enum_Condition, List<int>> conditionBallIDDic = new Dictionary<BallSkin.Enum_Condition, List<int>>();

    private void Awake() {
        InitConditionBallIDDic();

        if (conditionBallIDDic.Count > 0) {
            Messenger.AddListener<BallSkin.Enum_Condition, int>("Messenger_CheckBallSkin", CheckCondition);
        }
    }

    private void Start() {
        // GetBallID returns -1 only when no selection has ever been saved, so -1 marks the first
        // launch.
        if (PlayerPrefsManger.GetBallID == -1) {
            PlayerPrefsManger.SetBallData(firstID, new BallData(0, true)); //首个小球存储
            PlayerPrefsManger.SetBallData(2, new BallData(0, true)); 
            PlayerPrefsManger.SetBallData(3, new BallData(0, true));
            PlayerPrefsManger.SetBallData(4, new BallData(0, true));
            PlayerPrefsManger.SetBallData(5, new BallData(0, true));
            PlayerPrefsManger.SetBallData(6, new BallData(0, true));
            PlayerPrefsManger.SetBallData(7, new BallData(0, true));
            PlayerPrefsManger.SetBallData(8, new BallData(0, true));
            PlayerPrefsManger.SetBallData(9, new BallData(0, true));
            PlayerPrefsManger.SetBallData(10, new BallData(0, true));
            PlayerPrefsManger.SetBallData(11, new BallData(0, true));
            PlayerPrefsManger.SetBallData(12, new BallData(0, true));
            PlayerPrefsManger.SetBallData(13, new BallData(0, true));
            PlayerPrefsManger.SetBallData(14, new BallData(0, true));
            PlayerPrefsManger.SetBallData(15, new BallData(0, true));

			Messenger.Broadcast<int>("Messenger_ChangeSelectBall", firstID);
            PlayerPrefsManger.SetBallID(firstID);

        } else {
            Messenger.Broadcast<int>("Messenger_ChangeSelectBall", PlayerPrefsManger.GetBallID);
        }
    }
        
    private void InitConditionBallIDDic() {
        // Awake runs before Start, so on first launch none of these IDs has saved data yet.
        // GetBallData then returns its "0 : false" default, and every skin gets indexed.
        Dictionary<int, BallSkin> dict = DataManager.GetBallSkinDataDict();

        Dictionary<int, BallSkin>.Enumerator ide = dict.GetEnumerator();
        while (ide.MoveNext()) {
            int id = ide.Current.Key;
            if (!PlayerPrefsManger.GetBallData(id).isCompleted) {
                List<BallSkin.Enum_Condition> conditionList = dict[id].GetConditions();

                for (int i = 0; i < conditionList.Count; i++) {
                    if (!conditionBallIDDic.ContainsKey(conditionList[i])) {
                        conditionBallIDDic.Add(conditionList[i], new List<int>());
                    }

                    // A skin can list the same condition more than once; this check keeps its ID
                    // in the list only once.
                    if (!conditionBallIDDic[conditionList[i]].Contains(id)) {
                        conditionBallIDDic[conditionList[i]].Add(id);
                    }
                }
            }
        }
        ide.Dispose();
    }


    private void CheckCondition(BallSkin.Enum_Condition condition, int count) {
        // Returns early for conditions no pending skin uses, or whose list has become empty.
        if (!conditionBallIDDic.ContainsKey(condition) || conditionBallIDDic[condition].Count == 0) {
            return;
        }
        int listCount = conditionBallIDDic[condition].Count;


        // Walks the list from its end.
        for (int i = listCount - 1; i >= 0; i--) {
            int id = conditionBallIDDic[condition][i];
            BallData data = PlayerPrefsManger.GetBallData(id);
            int currPro = data.process;
            int valueForSkin = DataManager.GetBallSkinByID(id).value;

            int currCount = count;
            // LoginDay counts are increments added to saved progress; every other condition passes
            // an absolute value. Example: stored progress 2 and a LoginDay count of 1 give 3.
            if (condition == BallSkin.Enum_Condition.LoginDay) {
                currCount += data.process;
            }

            // Progress only ever rises. Example: PassLevel with count 5 against stored progress 7
            // is ignored. Skins already completed are skipped here, which covers stale entries in
            // the index.
            if (currCount <= data.process || data.isCompleted) {
                continue;
            }

            currPro = currCount;
            data.process = currPro;
            // Example: progress 3 against a skin value of 3 completes it. Completed saves progress
            // equal to the skin value, and data is updated in memory so the broadcast below
            // matches.
            if (currPro >= valueForSkin) {
                Completed(id);
                data.isCompleted = true;
            } else {
                data.isCompleted = false;
                // Only the not-yet-complete branch saves data here; the completed branch is saved
                // inside Completed.
                PlayerPrefsManger.SetBallData(id, data);
            }
            Messenger.Broadcast<int, BallData>("Messenger_BallSkinDataChange", id, data);
        }
    }

    private void Completed(int id) {
        // Saves progress clamped to exactly the skin's target value, then announces the newly
        // unlocked ball.
        PlayerPrefsManger.SetBallData(id, new BallData(DataManager.GetBallSkinByID(id).value, true));
        Messenger.Broadcast<int>("Messenger_GetNewBall", id);

        List<BallSkin.Enum_Condition> keyList = new List<BallSkin.Enum_Condition>();
        for (int i = 0; i < keyList.Count; i++) {
            if (conditionBallIDDic[keyList[i]].Contains(id)) {
                conditionBallIDDic[keyList[i]].Remove(id);
            }
        }
    }
}
