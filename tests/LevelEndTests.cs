/*
 * These checks play out the end of a level: the chest and pass panel after a win, collecting or
 * ad-doubling the coin reward, the next and home buttons, and the relive panel after a lost run.
 * The timing checks count frames at the fixed 1/60 s step, and ad flows wait JavaSide.videoFrames
 * for playback to finish.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests
{
    /// <summary>
    /// This reads the coin count from the current saved game data.
    /// </summary>
    static int Coins { get { return DataManager.Instance.GetGameData().coin; } }

    /// <summary>
    /// After a win, the pass panel opens within 200 frames.
    /// </summary>
    static void ToPassPanel()
    {
        Play.WinLevel();
        Host.Frames(200);
        Assert.True(Play.Open("PASS_PANEL"));
    }

    [Fact]
    public void TheChestOpensAndThePassPanelFollows()
    {
        var control = Play.Launch();
        Play.WinLevel();
        var box = GameObject.Find("building").GetComponentInChildren<Box>();
        Assert.True(box.hp <= 0);
        int score = control.score;
        while (Play.All("fx_coin(Clone)").Count == 0) Host.Frame();
        Assert.Equal(score + control.Level, control.score);
        Assert.Equal(-1, control.GetGameState());
        // The pass panel opens between 85 and 95 frames after the coin effect appears.
        Host.Frames(85);
        Assert.False(Play.Open("PASS_PANEL"));
        Host.Frames(10);
        Assert.True(Play.Open("PASS_PANEL"));
        Assert.Equal("最高分:" + control.highestScore, Play.Text("PASS_PANEL/HighestText"));
        Assert.Matches("^获得[0-9]+x1金币$", Play.Text("PASS_PANEL/RewardText"));
    }

    [Fact]
    public void CollectAddsTheRewardAndTheAdDoublesIt()
    {
        Play.Launch();
        // With coinValue 3, collecting pays the reward times 3.
        DataManager.Instance.GetGameData().coinValue = 3;
        ToPassPanel();
        // For a text such as "获得12x1金币", Substring(2) gives "12x1金币" and the part before 'x' gives
        // 12.
        var reward = int.Parse(Play.Text("PASS_PANEL/RewardText").Substring(2).Split('x')[0]);
        Play.Run("click PASS_PANEL/BtnNext");
        Assert.Equal(reward * 3, Coins);
        Assert.True(Play.Open("NEXT_PANEL"));

        Play.Launch(2);
        ToPassPanel();
        reward = int.Parse(Play.Text("PASS_PANEL/RewardText").Substring(2).Split('x')[0]);
        Play.Run("click PASS_PANEL/BtnVedio");
        Host.Frames(JavaSide.videoFrames + 5);
        Assert.Equal(reward * 2, Coins);
        Assert.True(Play.Open("NEXT_PANEL"));
        Assert.Equal("获得" + reward * 2 + "金币", Play.Text("Toast(Clone)/Text"));
    }

    [Fact]
    public void AnAdNotShownOnThePassPanelPaysTheSingleReward()
    {
        Play.Launch();
        ToPassPanel();
        var reward = int.Parse(Play.Text("PASS_PANEL/RewardText").Substring(2).Split('x')[0]);
        // If the ad is not shown, the video button still pays the single reward and moves on to
        // the next panel.
        JavaSide.adShown = false;
        Play.Run("click PASS_PANEL/BtnVedio");
        Host.Frames(5);
        Assert.Equal(reward, Coins);
        Assert.True(Play.Open("NEXT_PANEL"));
    }

    [Fact]
    public void NextGoesStraightOnAndHomeReturnsToTheMenu()
    {
        var control = Play.Launch();
        ToPassPanel();
        Play.Run("click PASS_PANEL/BtnNext");
        // The next panel still shows the level just finished, level 1. Continuing moves to level
        // 2, sets state 1 and saves Level 2.
        Assert.Equal("第1关", Play.Text("NEXT_PANEL/LevelText"));
        Assert.Equal("历史最高:" + control.highestScore, Play.Text("NEXT_PANEL/HighestText"));
        Assert.Equal(control.score.ToString(), Play.Text("NEXT_PANEL/ScoreText"));
        Play.Run("click NEXT_PANEL/BtnNext");
        Host.Frames(JavaSide.videoFrames + 30);
        Assert.Equal(2, control.Level);
        Assert.Equal(1, control.GetGameState());
        Assert.False(Play.Open("NEXT_PANEL"));
        Assert.Equal(2, DataManager.Instance.GetGameData().Level);

        ToPassPanel();
        Play.Run("click PASS_PANEL/BtnNext");
        // Going home after level 2 still advances to level 3, but returns to the menu with state
        // -1 and the start button showing.
        Play.Run("click NEXT_PANEL/BtnHome");
        Host.Frames(JavaSide.videoFrames + 30);
        Assert.Equal(3, control.Level);
        Assert.Equal(-1, control.GetGameState());
        Assert.True(Play.At("GameUI/BtnStart").gameObject.activeSelf);
    }

    [Fact]
    public void AnObstacleHitEndsTheRunAndOpensTheRelivePanel()
    {
        var control = Play.Launch();
        Play.LoseRun();
        Assert.Equal(-1, control.GetGameState());
        var bullet = Play.All("bullet(Clone)")[0];
        // Within 12 frames the bullet moves closer to the cannon. When the cannon hides, 30 cube
        // effects have been spawned.
        float away = Vector3.Distance(bullet.transform.position, control.pao.transform.position);
        Host.Frames(12);
        Assert.True(Vector3.Distance(bullet.transform.position, control.pao.transform.position) < away);
        while (control.pao.paoGameObject.activeSelf) Host.Frame();
        Assert.Equal(30, Play.All("cubeEffect(Clone)").Count);
        // The relive panel opens between 55 and 65 frames after the cannon hides and starts its
        // countdown at 10.
        Host.Frames(55);
        Assert.False(Play.Open("RELIVE_PANEL"));
        Host.Frames(10);
        Assert.True(Play.Open("RELIVE_PANEL"));
        Assert.Equal("10", Play.Text("RELIVE_PANEL/CircleGreen/TimeText"));
    }

    [Fact]
    public void ReliveCountsDownAndAWatchedAdRestartsTheLevel()
    {
        var control = Play.Launch();
        Play.LoseRun();
        while (!Play.Open("RELIVE_PANEL")) Host.Frame();
        // 65 frames pass one second, so the countdown reads 9. After 600 more it reads 0 and the
        // circle is empty.
        Host.Frames(65);
        Assert.Equal("9", Play.Text("RELIVE_PANEL/CircleGreen/TimeText"));
        Host.Frames(600);
        Assert.Equal("0", Play.Text("RELIVE_PANEL/CircleGreen/TimeText"));
        Assert.Equal(0, Play.At("RELIVE_PANEL/CircleGreen").GetComponent<Image>().fillAmount);
        int score = control.score;
        // A watched ad restarts the level at round 0 with the cannon back, state 1 and the score
        // kept.
        Play.Run("click RELIVE_PANEL/BtnRelive");
        Host.Frames(JavaSide.videoFrames + 5);
        Assert.False(Play.Open("RELIVE_PANEL"));
        Assert.Equal(1, control.GetGameState());
        Assert.Equal(0, control.currentRound);
        Assert.Equal(score, control.score);
        Assert.True(control.pao.paoGameObject.activeSelf);
    }

    [Fact]
    public void NextTimeOrAnAdNotShownResetsTheScoreToTheMenu()
    {
        var control = Play.Launch();
        Play.LoseRun();
        Host.Frames(120);
        // "Next time" resets the score to 0 and returns to the menu.
        Play.Run("click RELIVE_PANEL/BtnNextTime");
        Assert.Equal(0, control.score);
        Assert.Equal(-1, control.GetGameState());
        Assert.True(Play.At("GameUI/BtnStart").gameObject.activeSelf);

        // A relive ad that is not shown ends the same way as "next time" and closes the relive
        // panel.
        JavaSide.adShown = false;
        Play.LoseRun();
        Host.Frames(120);
        Play.Run("click RELIVE_PANEL/BtnRelive");
        Host.Frames(5);
        Assert.Equal(0, control.score);
        Assert.Equal(-1, control.GetGameState());
        Assert.False(Play.Open("RELIVE_PANEL"));
    }
}
