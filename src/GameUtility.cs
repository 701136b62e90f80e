using System.Collections.Generic;
using UnityEngine;

public class GameUtility : MonoBehaviour
{
    /// <summary>
    /// Shuffles in place and returns the same list, swapping each slot with a random index from that
    /// slot on. Empty and single-item lists come back unchanged.
    /// </summary>
    public static List<T> ShuffleListOrder<T>(List<T> list) {
        int randomIndex = 0;
        for (int i = 0; i < list.Count; ++i) {
            randomIndex = UnityEngine.Random.Range(i, list.Count);
            if (randomIndex != i) {
                var temp = list[i];
                list[i] = list[randomIndex];
                list[randomIndex] = temp;
            }
        }
        return list;
    }
}
