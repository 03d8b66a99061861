using System.Collections.Generic;

[System.Serializable]
public class BuildingCfg {
    public int id;  // 对应的难度等级
    public int level;   // 关卡
    public int circles; // 圆环的数量
    public int round;   // 建筑物的层数
    public int minLayer;    // 正方体的最少层数
    public int maxLayer;    // 正方体的最大层数
    public int boxMinHp;    // 宝箱的最少生命
    public int boxMaxHp;    // 宝箱的最大生命
    public int diamondMin;  // 奖励的最少钻石
    public int diamondMax;  // 奖励的最大钻石
    public int isUniform;   // 0不是，1是：是否开启圆环均匀分割
    public int angleMax;  //最大角度
    public int angleMin;  //最小角度
    public int obstacleMin;  //每环障碍物最小数量
    public int obstacleMax;  //每环障碍物最大数量
    public int isReverse;  //是否反转 0不是，1是
}

[System.Serializable]
public class BuildingList {
    public List<BuildingCfg> infoList;
}
