/*
 * Plain holder for one ball's saved unlock progress and completion flag.
 */
using UnityEngine;

//存储小球数据
public class BallData{
    public int process;     
    public bool isCompleted;

    public BallData(int pro, bool isCom) {
        process = pro;
        isCompleted = isCom;
    }
}
