/*
 * These scene-level checks drive the SDK test scene, the object pool and DOTween-based coroutine
 * waits through the frame host. The checks read their results from the shared Debug.lines log, the
 * actions recorded by JavaSide and the scene objects. Each test first resets everything with
 * Fresh.Start.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class KitSceneTests
{
    [Fact]
    public void TheTestSceneLogsInAndPlaysTheAdFromTheFields()
    {
        Fresh.Start();
        SdkScene.Build();
        Host.Frames(3);
        // The user id is read only after three frames, because the login answer arrives
        // asynchronously.
        var user = SDK.Scripts.App.GameSDK.GamePlat.UserID;
        Assert.Contains("登录结果=" + user, Debug.lines);
        Assert.Contains("java action 4 平台事件回调,方法为:login", Debug.lines);
        Assert.Contains("channel = default", Debug.lines);
        Assert.Contains("baseUrl = ", Debug.lines);

        int i = 1;
        // Input1 to Input5 receive 1, 10, 20, 720 and 200, and the payload below shows them as
        // fitMode 1.0 and a rect of x 10, y 20, width 720, height 200.
        foreach (var value in new[] { "1", "10", "20", "720", "200" }) Program.Run("type Test/Input" + i++ + " " + value);
        Program.Run("click Test/BtnAdvert");
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Contains("视频广告,创建结果:True,广告类型:1", Debug.lines);
        Assert.Contains((int)SDK.Scripts.Plat.platActionID.action_ShowAdvert + " {\"fitMode\":1.0,\"rect\":{\"x\":10.0,\"y\":20.0,\"width\":720.0,\"height\":200.0},\"placementId\":200001}", JavaSide.actions);
        // The play result for placement 200001 is logged twice during a single playback.
        Assert.Equal(2, Debug.lines.FindAll(l => l == "播放视频广告结果 : 200001").Count);

        // The pay button shows the debug console, which mirrors the log, so its last line is the
        // 720 typed into Input4.
        Program.Run("click Test/BtnPay");
        var console = GameObject.Find("debugConsole").GetComponent<DebugConsole>();
        Assert.True(console.shown);
        Assert.Equal("720", console.lines[console.lines.Count - 1]);
        Assert.Contains("登录结果=" + user, console.lines);
    }

    [Fact]
    public void ThePoolHandsBackWhatWasPut()
    {
        Fresh.Start();
        var coin = ObjectPool.Instance.Get("prefabs/coin");
        Assert.Equal("prefabs/coin", coin.name);
        Assert.NotNull(coin.GetComponent<Coin>());
        // Put deactivates the coin and the next Get hands back that same instance reactivated. A
        // second Get while the coin is out creates a new object.
        ObjectPool.Instance.Put(coin);
        Assert.False(coin.activeSelf);
        Assert.Same(coin, ObjectPool.Instance.Get("prefabs/coin"));
        Assert.True(coin.activeSelf);
        var other = ObjectPool.Instance.Get("prefabs/coin");
        Assert.NotSame(coin, other);
        ObjectPool.Instance.Put(coin);
        // Clear destroys only the pooled objects, after one frame. The coin that was put back
        // becomes null, the one still handed out survives, and the next Get builds a fresh coin.
        ObjectPool.Instance.Clear();
        Host.Frame();
        Assert.True(coin == null);
        Assert.False(other == null);
        Assert.NotSame(coin, ObjectPool.Instance.Get("prefabs/coin"));
    }

    static IEnumerator Wait(CustomYieldInstruction wait, List<int> done)
    {
        yield return wait;
        done.Add(Time.frameCount);
    }

    [Fact]
    public void CoroutinesWaitForATweenToCompleteOrBeKilled()
    {
        Fresh.Start();
        var host = new GameObject("host").AddComponent<MonoBehaviour>();
        var done = new List<int>();
        var move = host.transform.DOMove(new Vector3(0, 0, 5), 0.5f);
        host.StartCoroutine(Wait(new DOTweenCYInstruction.WaitForCompletion(move), done));
        int start = Time.frameCount;
        Host.Frames(25);
        Assert.Empty(done);
        Host.Frames(10);
        Assert.Single(done);
        // At a 1/60 s frame step a 0.5 s tween takes 30 frames, so the wait ends 30 to 32 frames
        // after the start and not within the first 25.
        Assert.InRange(done[0] - start, 30, 32);

        // The rotation loops forever, so WaitForKill can only finish when DOKill removes the
        // tween, and it does so within two frames.
        var spin = host.transform.DOLocalRotate(new Vector3(0, 360, 0), 1f, RotateMode.LocalAxisAdd).SetLoops(-1);
        host.StartCoroutine(Wait(new DOTweenCYInstruction.WaitForKill(spin), done));
        Host.Frames(90);
        Assert.Single(done);
        host.transform.DOKill();
        Host.Frames(2);
        Assert.Equal(2, done.Count);
    }
}
