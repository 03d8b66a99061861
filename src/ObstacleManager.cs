/*
 * Holds the parsed barrier configuration and maps a level to its obstacle settings. LoadData must
 * run before FindObstacleCfg, which otherwise reads a null list.
 */
using System;
using System.Collections.Generic;

public class ObstacleItem {
    public int customsPassID = 1;
    public int itemIndex;
    public List<int> customsPassArr;
    public Boolean isUniform;
    public List<float> speedMultiple;
    public int redSpeedType;
    public List<int> angleArr;
    public List<int> changeSpeedArr;
    public int otherCircleSameDir;
    public int otherCircleSameSpeed;
    public List<int> stepsArr;
    public List<int> barrierCircleArr;
    public List<int> arcLengthArr;
}
public class ObstacleList {
    public List<ObstacleItem> infoList;
}

public class ObstacleManager : SharedInstance<ObstacleManager> {
    ObstacleList obstacleList;
    public ObstacleManager() { }
    public void LoadData() {
        obstacleList = Utils.LoadCfg<ObstacleList>("cfg/BarrierConfig");
    }
    public ObstacleItem FindObstacleCfg(int level) {
        Utils.Log(obstacleList.infoList.Count.ToString());
        // Scans from the end and returns the last entry whose customsPassID is at most level. With
        // IDs 1, 5 and 10 and level 7 it returns the entry for 5, and it returns null when level
        // is below every ID.
        for (int i = obstacleList.infoList.Count - 1; i >= 0; i--) {
            ObstacleItem item = obstacleList.infoList[i];
            if (level >= item.customsPassID) {
                return item;
            }
        }
        return null;
    }
}
