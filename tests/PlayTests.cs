/*
 * Drives the game end to end through the Play and Host helpers. Each test launches a scene,
 * advances frames with Host, and then checks scene objects, UI text and controller fields. The
 * saved game JSON in PlayerPrefs feeds the launch, and a run must be started before shooting. Most
 * checks only hold after enough frames have passed for towers, effects and motion to settle.
 * Fresh.Start is called where a test builds its own objects or reuses the returned data to
 * relaunch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void LaunchShowsTheSavedGameAndRaisesTheFirstTower()
    {
        var data = Fresh.Start();
        // The saved coin, level and best score must appear in the UI and on the controller once
        // the game is launched.
        PlayerPrefs.SetString("GameData", "{\"highestScore\":50,\"coin\":120,\"Level\":3,\"coinValue\":2}");
        var control = Play.Launch(1, data);
        Assert.Equal("120", Play.Text("GameUI/CoinText"));
        Assert.Equal("级别:3", Play.Text("GameUI/LevelText"));
        Assert.Equal(50, control.highestScore);
        Assert.True(Play.Open("DAILY_PANEL"));

        // Sixty frames let the first tower rise onto plate 0 before its position and colours are
        // read.
        Host.Frames(60);
        var building = GameObject.Find("building").GetComponent<Building>();
        Assert.True(building.CanShot());
        Assert.Equal(control.GetPlatePos(0), building.transform.position);
        var theme = ThemeManager.Instance.GetTheme();
        var layer = building.transform.GetChild(1).GetComponent<MeshRenderer>().material.color;
        // The second child's colour must come from the theme's target palette, and the water must
        // use the theme's first water colour.
        Assert.Contains(layer, theme.targetColorArr.Select(Utils.TransformHexToRGB));
        Assert.Equal(Utils.TransformHexToRGB(theme.waterColorArr[0]), GameObject.Find("water").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(BuildingManager.Instance.GetCurrentObstaceCfg(0).circles, Play.All("RingObject(Clone)").Count);

        // Recording today as the last claimed day must stop the daily panel from opening on the
        // next launch.
        PlayerPrefs.SetString("dailydata", "{\"lastDay\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\",\"days\":1}");
        Play.Launch(1, data);
        Assert.False(Play.Open("DAILY_PANEL"));
    }

    [Fact]
    public void StartingARunHidesTheMenuAndShowsTheSkillMeter()
    {
        var control = Play.Launch();
        Play.StartRun();
        Assert.Equal(1, control.GetGameState());
        Assert.False(Play.At("GameUI/BtnStart").gameObject.activeSelf);
        Assert.True(Play.At("SkillUI").gameObject.activeSelf);
        Assert.True(Play.At("GameUI/LevelText").gameObject.activeSelf);
    }

    [Fact]
    public void ShootingFiresFillsTheMetersAndTheArrowShowsObstacles()
    {
        var control = Play.Launch();
        Play.StartRun();
        // One shot leaves one bullet; after 40 frames, twelve more fire attempts should leave four
        // live bullets.
        Play.FireWhenClear(1);
        Assert.Single(Play.All("bullet(Clone)"));
        Host.Frames(40);
        Play.FireWhenClear(12);
        Assert.Equal(4, Play.All("bullet(Clone)").Count);
        var ring = GameObject.Find("circle3D").GetComponent<Circle3D>();
        var meter = Play.At("SkillUI").GetComponent<SkillUI>();
        float angle = ring.angleDegree, fill = meter.fillAmount;
        Assert.True(angle > 0 && fill > 0);
        Host.Frames(5);
        // Five frames without shooting must drain both the ring angle and the meter fill.
        Assert.True(ring.angleDegree < angle && meter.fillAmount < fill);

        bool red = false, green = false;
        // Each frame the test casts from the cannon and expects a red arrow whenever that cast
        // hits, and the hit must be an obstacle; otherwise it expects green. It stops once both
        // colours have appeared or after 900 frames.
        for (int i = 0; i < 900 && !(red && green); i++)
        {
            RaycastHit hit;
            bool blocked = Physics.SphereCast(control.pao.transform.position, 0.1f, control.pao.transform.forward, out hit, 8, 5);
            Host.Frame();
            Assert.Equal(blocked ? Color.red : Color.green, Play.Arrow(0));
            if (blocked) Assert.Equal("obstacle", hit.collider.tag);
            red |= blocked;
            green |= !blocked;
        }
        Assert.True(red && green);
    }

    [Fact]
    public void BreakingTheTowerScoresSinksAndMovesOn()
    {
        var control = Play.Launch();
        Play.StartRun();
        var building = GameObject.Find("building");
        int layers = building.transform.childCount;
        var plate = GameObject.Find("Track").transform.Find("plate0").GetComponent<UnityEngine.UI.Text>();
        Play.FireWhenClear(1);
        Host.Frames(30);
        // Each broken layer scores the level. With 6 children at level 3, the plate reads 5 and
        // the score is 3 after this break, and the loop below ends at plate 1 with a score of 15.
        Assert.Equal(control.Level, control.score);
        Assert.Equal((layers - 1).ToString(), plate.text);
        Assert.Equal(-0.5f, building.transform.position.y, 3);
        Assert.Single(Play.All("lingxing(Clone)"));
        Assert.NotEmpty(Play.All("obstacle(Clone)"));

        while (plate.text != "1")
        {
            Play.FireWhenClear(1);
            Host.Frames(20);
        }
        Assert.Empty(Play.All("obstacle(Clone)"));
        Assert.Equal((layers - 1) * control.Level, control.score);

        Play.FireWhenClear(1);
        // Breaking the last layer must, within 300 frames, advance to round 1 with the cannon at
        // mid position 0 and the new tower on plate 1.
        Host.Frames(300);
        Assert.Equal(1, control.currentRound);
        Assert.Equal(control.GetMidPos(0), control.pao.transform.position);
        Assert.Equal(control.GetPlatePos(1), building.transform.position);
        Assert.True(building.GetComponent<Building>().CanShot());
    }

    [Fact]
    public void EffectsRemoveThemselves()
    {
        Play.Launch();
        EffectManager.Instance.Hit(GameObject.Find("building").transform.GetChild(1).gameObject, Vector3.zero);
        EffectManager.Instance.CubeExplosion(GameObject.Find("Pao"), Color.red);
        EffectManager.Instance.CoinParticle(Vector3.zero, Vector3.zero);
        // The explosion's 30 cubes are counted at once, while the star and coin effects are
        // checked after two frames.
        Assert.Equal(30, Play.All("cubeEffect(Clone)").Count);
        Host.Frames(2);
        Assert.Single(Play.All("lingxing(Clone)"));
        Assert.Single(Play.All("fx_coin(Clone)"));
        // After 260 more frames, every spawned effect must have removed itself.
        Host.Frames(260);
        Assert.Empty(Play.All("lingxing(Clone)"));
        Assert.Empty(Play.All("fx_coin(Clone)"));
        Assert.Empty(Play.All("fx_tongguancaitiao(Clone)"));
        Assert.Empty(Play.All("cubeEffect(Clone)"));
    }

    [Fact]
    public void AFiveStarLayerAndAnObstacleTurnAsFarAsTheySay()
    {
        Fresh.Start();
        var star = new GameObject("fivestar").AddComponent<Polygon>();
        star.Init(1);
        Host.Frames(540);
        // 216 degrees over 540 frames is an average of 0.4 degrees per frame.
        Assert.Equal(216, star.transform.localEulerAngles.y, 1);

        var cfg = new ObstacleItem { redSpeedType = 2, angleArr = new List<int> { 10, 20, 100, 110 } };
        var turns = new List<Obstacle>();
        // Twenty obstacles share one config, so the assertion needs only one of them to have
        // turned to 100 degrees or more within 100 frames.
        for (int i = 0; i < 20; i++)
        {
            turns.Add(new GameObject("ring").AddComponent<Obstacle>());
            turns[i].onInitNew(cfg, 0, 0);
        }
        Host.Frames(100);
        Assert.Contains(turns, o => o.transform.localEulerAngles.y >= 100);
    }
}
