/*
 * Loads the building config list and turns a level number into building settings: obstacle config,
 * diamond reward, layer count and round count. GenerateObstacle must run for a level before
 * GetCurrentObstaceCfg is called for each round, because it fills the shared per-round list that
 * the getter reads. RandomUnit picks a unit shape name and keeps it for GetUnitName.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager : SharedInstance<BuildingManager> {

    private BuildingList buildingCfgs;
    /// <summary>
    /// Per-round obstacle configs, rebuilt by GenerateObstacle. LoadData creates the list, so it is
    /// null until then.
    /// </summary>
    private List<BuildingCfg> bCfgs;
    private string unitName = "Triangle";

    public void LoadData () {
        buildingCfgs = Utils.LoadCfg<BuildingList> ("cfg/BuildingCfg");
        bCfgs = new List<BuildingCfg> ();
    }

    /// <summary>
    /// Scans from the end and returns the last entry whose level is at or below the given level.
    /// With entries in ascending level order, a level between two tiers gets the lower tier.
    /// Returns null when the level is below every entry.
    /// </summary>
    BuildingCfg FindCfg (int level) {
        for (int i = buildingCfgs.infoList.Count - 1; i >= 0; i--) {
            var cfg = buildingCfgs.infoList[i];
            if (level >= cfg.level) {
                return cfg;
            }
        }
        return null;
    }

    public string RandomUnit () {
        var num = Utils.RandomNum (0, 13);
        var names = new string[] { "Triangle", "TriangleRing", "Pentagon", "PentagonRing", "Well", "Toast", "Heterotypic", "Sector", "Moon", "EllipseRing", "Ellipse", "Rectangle", "RectangleRing" };
        unitName = names[num];
        return unitName;
    }

    public string GetUnitName () {
        return unitName;
    }

    public BuildingCfg GetObstacle (int level) {
        return FindCfg (level);
    }

    public int GetRewardNum (int level) {
        // Used when no config matches; the other getters fall back the same way, to 40 layers and
        // 2 rounds.
        var num = 15;
        var cfg = FindCfg (level);
        if (cfg != null) {
            num = Utils.RandomNum (cfg.diamondMin, cfg.diamondMax);
        }
        return num;
    }

    public int GetBuildingLayerNum (int level) {
        var num = 40;
        var cfg = FindCfg (level);
        if (cfg != null) {
            num = Utils.RandomNum (cfg.minLayer, cfg.maxLayer);
        }
        return num;
    }

    public int GetBuildingNum (int level) {
        var num = 2;
        var cfg = FindCfg (level);
        if (cfg != null) {
            num = cfg.round;
        }
        return num;
    }

    public void GenerateObstacle (int level) {
        bCfgs.Clear ();
        var cfg = FindCfg (level);
        if (cfg != null) {
            var num = cfg.round;
            // Above level 20, the first round-count-minus-one rounds get configs of random levels
            // in ascending order, and the last round keeps the level's own config. For example,
            // level 25 with round 3 and picks 7 and 3 gives configs for 3, 7, then 25.
            if (level > 20) {
                List<int> levelList = new List<int> ();
                levelList.Clear ();
                for (int i = 0; i < num - 1; i++) {
                    levelList.Add (Utils.RandomNum (1, 20));
                }
                levelList.Sort ();
                for (int i = 0; i < levelList.Count; i++) {
                    Utils.Log (levelList[i].ToString ());
                    bCfgs.Add (FindCfg (levelList[i]));
                }
                bCfgs.Add (cfg);
            } else {
                for (int i = 0; i < num; i++) {
                    bCfgs.Add (cfg);
                }
            }
        }
    }

    public BuildingCfg GetCurrentObstaceCfg (int round) {
        Utils.Log (bCfgs.Count.ToString ());
        // An empty list, which is what remains when no config matched, yields null for every
        // round.
        if (round < bCfgs.Count) {
            return bCfgs[round];
        }
        return null;
    }
}
