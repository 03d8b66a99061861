/*
 * These checks cover two things: that the list and dictionary wrappers round-trip through
 * JsonUtility, and that the building and obstacle managers read the expected level tables from the
 * shipped data. Because building obstacles are generated per level, each GenerateObstacle call
 * replaces the configs the later GetCurrentObstaceCfg reads see.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void SerializationWrappersGoThroughJsonUtility()
    {
        var json = JsonUtility.ToJson(new Serialization<int>(new List<int> { 1, 2, 3 }));
        Assert.Equal("{\"target\":[1,2,3]}", json);
        Assert.Equal(new[] { 1, 2, 3 }, JsonUtility.FromJson<Serialization<int>>(json).ToList());

        var map = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
        json = JsonUtility.ToJson(new Serialization<string, int>(map));
        Assert.Equal("{\"keys\":[\"a\",\"b\"],\"values\":[1,2]}", json);
        Assert.Equal(map, JsonUtility.FromJson<Serialization<string, int>>(json).ToDictionary());
        // There are only as many values as the shortest array, so the unmatched key "b" is dropped
        // and the rebuilt dictionary holds only a=1.
        var shorter = JsonUtility.FromJson<Serialization<string, int>>("{\"keys\":[\"a\",\"b\"],\"values\":[1]}");
        Assert.Equal(new Dictionary<string, int> { { "a", 1 } }, shorter.ToDictionary());
    }

    [Fact]
    public void LevelTablesOnTheShippedData()
    {
        Fresh.Start();
        var buildings = BuildingManager.Instance;
        buildings.LoadData();
        Assert.Equal(2, buildings.GetBuildingNum(1));
        Assert.InRange(buildings.GetBuildingLayerNum(1), 10, 13);
        Assert.InRange(buildings.GetRewardNum(4), 12, 17);
        // Level 0 still gives a full table entry: 2 buildings, 40 layers and 15 rewards.
        Assert.Equal(2, buildings.GetBuildingNum(0));
        Assert.Equal(40, buildings.GetBuildingLayerNum(0));
        Assert.Equal(15, buildings.GetRewardNum(0));

        // For level 5 the config sits at index 2 and nothing comes after it. For level 26, indices
        // 0 to 2 hold earlier levels under 20 in ascending order, with level 25 at index 3.
        buildings.GenerateObstacle(5);
        Assert.Equal(5, buildings.GetCurrentObstaceCfg(2).level);
        Assert.Null(buildings.GetCurrentObstaceCfg(3));

        buildings.GenerateObstacle(26);
        var levels = new List<int>();
        for (int i = 0; i < 3; i++) levels.Add(buildings.GetCurrentObstaceCfg(i).level);
        Assert.All(levels, l => Assert.True(l < 20));
        Assert.Equal(levels.OrderBy(l => l), levels);
        Assert.Equal(25, buildings.GetCurrentObstaceCfg(3).level);
        Assert.Null(buildings.GetCurrentObstaceCfg(4));

        // Level 0 generates no obstacle configs at all.
        buildings.GenerateObstacle(0);
        Assert.Null(buildings.GetCurrentObstaceCfg(0));

        var obstacles = ObstacleManager.Instance;
        obstacles.LoadData();
        // Obstacle configs are looked up by id. Id 11 maps to pass 6, id 40 to pass 20, and id 0
        // has no entry.
        Assert.Equal(6, obstacles.FindObstacleCfg(11).customsPassID);
        Assert.Equal(20, obstacles.FindObstacleCfg(40).customsPassID);
        Assert.Null(obstacles.FindObstacleCfg(0));
    }
}
