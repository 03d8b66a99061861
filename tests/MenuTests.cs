/*
 * These checks drive the main menu and the features around it: the skill meter and super mode, the
 * coin-value upgrade, the skin shop and skin trial, daily sign-in, the sound switch, toasts, the
 * fps text, and persistence across a relaunch. Saved state is seeded by writing JSON into
 * PlayerPrefs between Fresh.Start and Play.Launch, since the game reads the keys "GameData",
 * "dailydata" and "shopdata" at launch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static GameData Data { get { return DataManager.Instance.GetGameData(); } }

    /// <summary>
    /// Fresh.Start runs first and Launch after, so the game starts from this saved JSON: the given
    /// coins, Level 1 and coinValue 1.
    /// </summary>
    static GameControl LaunchWithCoins(int coins, int seed = 1, string dataPath = null)
    {
        var data = Fresh.Start(seed, dataPath);
        PlayerPrefs.SetString("GameData", "{\"coin\":" + coins + ",\"Level\":1,\"coinValue\":1}");
        return Play.Launch(seed, data);
    }

    static Color ModelColor()
    {
        // This reads the material colour of the "pao" mesh under the cannon, which the equipped
        // skin sets.
        return Play.Control.pao.transform.Find("pao").GetComponent<MeshRenderer>().sharedMaterial.color;
    }

    [Fact]
    public void AFullMeterFiresTheSuperModeAndAnAdFillsAnEmptyOne()
    {
        var control = Play.Launch();
        Play.StartRun();
        var skill = Play.At("SkillUI").GetComponent<SkillUI>();
        // An empty meter is filled by an ad: after playback it holds 100 and the red point shows.
        Play.Run("click SkillUI/Btn");
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Equal(100, skill.fillAmount);
        Assert.True(Play.At("SkillUI/Redpoint").gameObject.activeSelf);

        // The loops wait up to 900 frames for arrow 0 to turn green and then red, the moment the
        // super mode is fired.
        for (int i = 0; i < 900 && Play.Arrow(0) != Color.green; i++) Host.Frame();
        for (int i = 0; i < 900 && Play.Arrow(0) != Color.red; i++) Host.Frame();
        Play.Run("click SkillUI/Btn");
        // Firing drains the meter below 5 and sets game mode 1. 30 frames later at least one
        // obstacle is deactivated and superTime is back at 0.
        Assert.True(skill.fillAmount < 5);
        Assert.Equal(1, control.GetGameMode());
        Host.Frames(30);
        Assert.Equal(1, control.GetGameState());
        Assert.Contains(Play.All("obstacle(Clone)"), o => !o.activeSelf);
        Assert.Equal(0, control.pao.superTime);
    }

    [Fact]
    public void TheUpgradeCostsCoinsAndRaisesTheCoinValue()
    {
        LaunchWithCoins(10);
        // With 10 coins the first upgrade costs 3. Afterwards 7 coins are left, coinValue is 2 and
        // the cost is 15, so the button disables because 7 < 15.
        Assert.Equal("3", Play.Text("GameUI/SkillUp/TextCost"));
        Play.Run("click GameUI/SkillUp/BtnUp");
        Assert.Equal(7, Data.coin);
        Assert.Equal(2, Data.coinValue);
        Assert.Equal("2", Play.Text("GameUI/SkillUp/TextValue"));
        Assert.Equal("15", Play.Text("GameUI/SkillUp/TextCost"));
        Assert.False(Play.At("GameUI/SkillUp/BtnUp").GetComponent<Button>().interactable);

        // Calling onClickUp directly bypasses the disabled button. It changes nothing and only
        // shows the "not enough coins" toast.
        Play.At("GameUI/SkillUp").GetComponent<SkillUp>().onClickUp();
        Assert.Equal(7, Data.coin);
        Assert.Equal(2, Data.coinValue);
        Assert.Equal("金币不足", Play.Text("Toast(Clone)/Text"));
    }

    [Fact]
    public void TheShopSellsSkinsForCoinsAndAds()
    {
        var control = LaunchWithCoins(600);
        Play.CloseDaily();
        Play.Run("click GameUI/BtnSkin");
        Assert.Equal("炮塔06", Play.Text("SHOP_PANEL/Content/PaoUnit(Clone)[5]/TextName"));
        Assert.True(Play.At("SHOP_PANEL/Content/PaoUnit(Clone)[0]/ImagePick").gameObject.activeSelf);
        Assert.Equal("500金币获得", Play.Text("SHOP_PANEL/PriceRow/TextPrice"));

        // Buying skin 0 for 500 of the 600 coins leaves 100 and equips gray at colour (0.5, 0.5,
        // 0.5). The buy button and the lock mask then hide.
        Play.Run("click SHOP_PANEL/BtnCoin");
        Assert.Equal(100, Data.coin);
        Assert.Equal("gray", SkinManager.Instance.GetEquipped());
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), ModelColor());
        Assert.False(Play.At("SHOP_PANEL/BtnCoin").gameObject.activeSelf);
        Assert.False(Play.At("SHOP_PANEL/Content/PaoUnit(Clone)[0]/ImageMask").gameObject.activeSelf);

        Play.Run("click SHOP_PANEL/Content/PaoUnit(Clone)[1]");
        // On skin 1 the coin button plays an ad that pays 50 coins without buying green, and
        // BtnMore pays another 50.
        Play.Run("click SHOP_PANEL/BtnCoin");
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Equal(150, Data.coin);
        Assert.False(SkinManager.Instance.hasBought("green"));
        Play.Run("click SHOP_PANEL/BtnMore");
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Equal(200, Data.coin);

        // Skin 5 shows a progress bar at 1/7 instead of a price.
        Play.Run("click SHOP_PANEL/Content/PaoUnit(Clone)[5]");
        Assert.True(Play.At("SHOP_PANEL/ScBar").gameObject.activeSelf);
        Assert.Equal("1/7", Play.Text("SHOP_PANEL/ScBar/Text"));

        // Selecting the owned skin 0 hides the buy button, and GetNewSkin now offers green. Going
        // back saves shopdata containing gray.
        Play.Run("click SHOP_PANEL/Content/PaoUnit(Clone)[0]");
        Assert.False(Play.At("SHOP_PANEL/BtnCoin").gameObject.activeSelf);
        Assert.Equal("green", SkinManager.Instance.GetNewSkin().colorName);
        Play.Run("click SHOP_PANEL/BtnBack");
        Assert.Contains("gray", PlayerPrefs.GetString("shopdata"));
    }

    [Fact]
    public void TheSkinRecommendationCanBeTriedThroughAnAd()
    {
        GameControl control = null;
        // Seeds 1 to 39 are tried until starting a run opens the skin recommendation. The panel
        // holds the game in state -1.
        for (int seed = 1; seed < 40 && !Play.Open("SKIN_PANEL"); seed++)
        {
            control = Play.Launch(seed);
            Play.CloseDaily();
            Play.Run("click GameUI/BtnStart");
        }
        Assert.True(Play.Open("SKIN_PANEL"));
        Assert.Equal(-1, control.GetGameState());
        Assert.Equal("炮塔01", Play.Text("SKIN_PANEL/TextName"));
        // Trying the skin through an ad starts the run with the gray colour, but the skin is not
        // bought.
        Play.Run("click SKIN_PANEL/BtnTry");
        Host.Frames(JavaSide.videoFrames + 3);
        Assert.Equal(1, control.GetGameState());
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), ModelColor());
        Assert.False(SkinManager.Instance.hasBought("gray"));
    }

    [Fact]
    public void TheSeventhSignInGrantsTheGoldSkin()
    {
        var data = Fresh.Start();
        // Dated yesterday with 6 days, the sign-in panel opens at launch. Signing reaches 7/7,
        // grants gold and equips it at colour (1, 0.84, 0).
        PlayerPrefs.SetString("dailydata", "{\"lastDay\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\",\"days\":6}");
        Play.Launch(1, data);
        Assert.True(Play.Open("DAILY_PANEL"));
        Assert.Equal("6/7", Play.Text("DAILY_PANEL/DaysText"));
        Play.Run("click DAILY_PANEL/BtnSign");
        Assert.Equal("7/7", Play.Text("DAILY_PANEL/DaysText"));
        Assert.True(SkinManager.Instance.hasBought("gold"));
        Assert.Equal("gold", SkinManager.Instance.GetEquipped());
        Assert.Equal(new Color(1, 0.84f, 0), ModelColor());
        Assert.False(Play.At("DAILY_PANEL/BtnSign").GetComponent<Button>().interactable);
        // A second sign-in on the same day returns false and the count stays at 7.
        Assert.False(DailyManager.Instance.SignIn());
        Assert.Equal(7, DailyManager.Instance.GetCumulativeDays());
        Play.Run("click DAILY_PANEL/BtnClose");
        Host.Frames(30);
        Assert.False(Play.Open("DAILY_PANEL"));
    }

    [Fact]
    public void SoundsPlayOnHitsOnlyWhileTheSwitchIsOn()
    {
        var control = Play.Launch();
        var source = GameObject.Find("AudioPlay").GetComponent<AudioSource>();
        Play.StartRun();
        int score = control.score;
        // A hit plays a sound while the switch is on. Switching it off saves CustomSound 0 and
        // silences hits.
        Play.FireWhenClear(1);
        while (control.score == score) Host.Frame();
        Assert.True(source.isPlaying);

        Play.Launch();
        Play.CloseDaily();
        Play.Run("click GameUI/SoundBtn/Btn");
        Assert.True(Play.At("GameUI/SoundBtn/Off").gameObject.activeSelf);
        Assert.False(Play.At("GameUI/SoundBtn/On").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CustomSound"));
        source = GameObject.Find("AudioPlay").GetComponent<AudioSource>();
        Play.StartRun();
        Play.FireWhenClear(1);
        while (control.score == score) Host.Frame();
        Assert.False(source.isPlaying);

        var play = GameObject.Find("AudioPlay").GetComponent<AudioPlay>();
        // playLoop still plays FuChuAudio[1] with the switch off.
        play.playLoop(1);
        Host.Frames(30);
        Assert.True(source.isPlaying);
        Assert.Same(play.FuChuAudio[1], source.clip);
    }

    [Fact]
    public void ToastsStackFadeAndGo()
    {
        Play.Launch();
        Utils.Toast("a");
        Host.Frames(10);
        // The newest toast sits at y 0 and the older one is pushed up to 150 while fading. Both
        // are parented to Canvas, and both are gone 110 frames later.
        Utils.Toast("b");
        Host.Frames(20);
        var toasts = Play.All("Toast(Clone)");
        Assert.Equal(2, toasts.Count);
        Assert.All(toasts, t => Assert.Equal("Canvas", t.transform.parent.name));
        Assert.Equal(150, toasts[0].transform.localPosition.y, 3);
        Assert.Equal(0, toasts[1].transform.localPosition.y, 3);
        Assert.True(toasts[0].GetComponent<Image>().color.a < 1);
        Host.Frames(110);
        Assert.Empty(Play.All("Toast(Clone)"));
    }

    [Fact]
    public void TheFpsTextAndEscapeQuits()
    {
        Play.Launch();
        Host.Frames(30);
        // With every frame lasting 1/60 s, the counter reads 60. Escape sets the quit request.
        Assert.Equal("fps:60", Play.Text("FPS"));
        Play.Run("key Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        var data = Fresh.Start();
        PlayerPrefs.SetString("GameData", "{\"coin\":600,\"Level\":1,\"coinValue\":1}");
        var control = Play.Launch(1, data);
        // Signing in, upgrading, muting and buying gray all go through the PlayerPrefs file, so a
        // new launch on the same data path sees them.
        Play.Run("click DAILY_PANEL/BtnSign");
        Play.CloseDaily();
        Play.Run("click GameUI/SkillUp/BtnUp");
        Play.Run("click GameUI/SoundBtn/Btn");
        Play.Run("click GameUI/BtnSkin");
        Play.Run("click SHOP_PANEL/BtnCoin");
        Play.Run("click SHOP_PANEL/BtnBack");
        Host.Frames(30);
        Play.WinLevel();
        Host.Frames(200);
        Play.Run("click PASS_PANEL/BtnNext");
        Play.Run("click NEXT_PANEL/BtnHome");
        Host.Frames(JavaSide.videoFrames + 30);
        int best = control.highestScore, coins = Data.coin;
        // 600 coins minus 3 for the upgrade and 500 for gray leaves 97, so more than 97 proves the
        // level reward was added.
        Assert.True(best > 0 && coins > 97);

        // The relaunch sees level 2, the same best score and coins, coinValue 2, gray equipped,
        // one sign-in day, no daily panel because today is already signed, and sound off.
        control = Play.Launch(1, data);
        Assert.Equal(2, control.Level);
        Assert.Equal(best, control.highestScore);
        Assert.Equal(coins.ToString(), Play.Text("GameUI/CoinText"));
        Assert.Equal("2", Play.Text("GameUI/SkillUp/TextValue"));
        Assert.Equal("gray", SkinManager.Instance.GetEquipped());
        Assert.Equal(1, DailyManager.Instance.GetCumulativeDays());
        Assert.False(Play.Open("DAILY_PANEL"));
        Assert.True(Play.At("GameUI/SoundBtn/Off").gameObject.activeSelf);
    }
}
