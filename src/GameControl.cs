/*
 * Central game controller. On start it wires up the cannon, track, building and UI, loads saved
 * data and prepares the first level. It owns the level, score, coin and round counters, builds
 * each level in Born and moves through rounds. It also runs the start, stop, super-mode and
 * game-over transitions. The Level and score setters push every change to GameUI, so ui must be
 * set before either is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

    internal int currentRound = 0;
    private GameState gameState;
    public GameObject waterOject;
    internal Track track;
    internal Pao pao;
    internal Building building;
    public GameObject gameUIObj;
    public Text coinText;
    internal GameUI ui;
    internal int Coin;
    /// <summary>
    /// 0 is normal play and 1 is super mode. Bullet reads it on an obstacle hit and sets it back to
    /// 0.
    /// </summary>
    public int gameMode = 0;
    public int highestScore = 0;
    /// <summary>
    /// Number of rounds in the current level; Born replaces this default from the building config.
    /// </summary>
    internal int maxRound = 4;
    private int currentLevel = 1;
    private int currentScore = 0;
    public int Level {
        get {
            return currentLevel;
        }
        set {
            currentLevel = value;
            ui.UpdateGame (currentLevel, score);

        }
    }

    public int score {
        get {
            return currentScore;
        }
        set {
            currentScore = value;
            // The highest score only ever rises here, so ResetScore keeps it.
            if (highestScore < currentScore) {
                highestScore = currentScore;
            }
            ui.UpdateGame (currentLevel, value);
        }
    }

    // Start is called before the first frame update
    void Start () {
        Utils.InitSDK();
        Application.targetFrameRate = 60;
        gameState = gameObject.AddComponent<GameState> ();
        pao = GameObject.Find ("Pao").GetComponent<Pao> ();
        pao.OnInit (this);
        track = GameObject.Find ("Track").GetComponent<Track> ();
        track.OnInit (this);
        building = GameObject.Find ("building").GetComponent<Building> ();
        building.OnInit (this);
        // Data is loaded before the UI is set up and before level, best score and coins are read
        // from the saved data.
        LoadData ();
        ui = gameUIObj.GetComponent<GameUI> ();
        ui.OnInit (this);
        Level = DataManager.Instance.GetGameData().Level;
        highestScore = DataManager.Instance.GetGameData ().highestScore;
        Coin = DataManager.Instance.GetGameData ().coin;
        // Adding 0 just shows the loaded coin count and saves.
        AddCoin ();

        if (DailyManager.Instance.HasGot () == false) {
            UIManager.Instance.PushPanel (UIPanelType.DAILY_PANEL);
        }
        GameStart ();
    }

    void LoadData () {
        DataManager.Instance.LoadData ();
        DailyManager.Instance.LoadData ();
        SkinManager.Instance.LoadData ();
        BuildingManager.Instance.LoadData ();
        ThemeManager.Instance.LoadData ();
        ObstacleManager.Instance.LoadData ();
    }

    void SaveData () {
        DataManager.Instance.GetGameData ().Level = currentLevel;
        DataManager.Instance.GetGameData ().highestScore = highestScore;
        DataManager.Instance.SaveData (false);
    }
    void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Utils.ExitGame ();

        }
    }

    public void AddCoin (int num = 0) {
        Coin += num;
        DataManager.Instance.GetGameData ().coin = Coin;
        coinText.text = Coin.ToString ();
        SaveData ();
    }

    private bool CheckRecommend () {
        if(Utils.isSandbox){
            return false;
        }
        bool needRecommend = false;
        // About every other call, when a new skin exists, the skin panel opens and true tells
        // OnClickStart to hold off. StartWithNewSkin runs the same start steps without this check.
        if (Utils.RandomNum (1, 100) % 2 == 0 && SkinManager.Instance.GetNewSkin () != null) {
            UIManager.Instance.PushPanel (UIPanelType.SKIN_PANEL);
            needRecommend = true;
            return needRecommend;
        }
        return needRecommend;
    }
    public void Born () {
        ui.StopGame ();
        currentRound = 0;
        maxRound = BuildingManager.Instance.GetBuildingNum (currentLevel);
        // The cannon starts at the midpoint of round -1, before the first plate.
        var pos = GetMidPos (currentRound - 1);
        pao.Born (pos, currentRound);
        track.Born (maxRound);
        pos = GetPlatePos (currentRound);
        // Theme and unit shape are chosen before the obstacles and building are generated, so the
        // new building uses them.
        ThemeManager.Instance.RandomTheme ();
        BuildingManager.Instance.RandomUnit ();
        var tItem = ThemeManager.Instance.GetTheme ();
        BuildingManager.Instance.GenerateObstacle (currentLevel);
        Color c = Utils.TransformHexToRGB (tItem.waterColorArr[0]);
        waterOject.GetComponent<MeshRenderer> ().material.color = c;
        building.Born (pos, BuildingManager.Instance.GetBuildingLayerNum (currentLevel));
    }

    public int GetCurrentLevel () {
        return currentLevel;
    }

    public void Balance () {
        // Invoke calls by method name, so renaming PassGame or GameEnd breaks these delayed calls.
        Invoke ("PassGame", 1.5f);
    }

    public void NextLevel () {
        Level += 1;
        SaveData ();

    }

    void PassGame () {
        UIManager.Instance.PushPanel (UIPanelType.PASS_PANEL);
    }

    public void Moving () {
        // Moves on while another round follows. For example, with maxRound 4, rounds 0 to 2 move
        // the cannon, and round 3, which IsBoss reports as last, stops the game instead.
        if (currentRound <= maxRound - 2) {
            pao.Moving (currentRound);
            ShowSkill (false);
        } else {
            GameStop ();
        }
    }

    public void ShowSkill (bool isShow) {
        var isPlaying = GetGameState () == 1;
        building.circle3D.SetActive (isShow);
        ui.skillUI.SetActive (isShow && isPlaying);
    }

    public bool IsBoss () {
        return currentRound == maxRound - 1;
    }
    public void NextRound () {
        currentRound += 1;
        var pos = GetPlatePos (currentRound);
        building.Born (pos, BuildingManager.Instance.GetBuildingLayerNum (currentLevel));

    }

    public Vector3 GetBornPos () {
        return GetPlatePos (currentRound);
    }

    public Vector3 GetMovePos (int moveCount) {
        // Step 1 is the midpoint of the current round; any other step is its plate.
        if (moveCount == 1) {
            return GetMidPos (currentRound);
        } else if (moveCount == 0) {
            return GetPlatePos (currentRound);
        }
        return GetPlatePos (currentRound);
    }

    public Vector3 GetDesAngle (int step) {
        return track.GetDesAngle (step);
    }

    public Vector3 GetPlatePos (int round) {
        return track.GetPlatePos (round);
    }

    public Vector3 GetMidPos (int round) {
        return track.GetMidPos (round);
    }
    public bool CanShot () {
        // Shooting needs play state 1, and both the cannon and the building must allow it.
        return gameState.GetGameState () == 1 && pao.CanShot () && building.CanShot ();
    }

    void GameEnd () {
        UIManager.Instance.PushPanel (UIPanelType.RELIVE_PANEL);
        ObjectPool.Instance.Clear ();
        track.GameEnd ();
    }

    public void GameOver () {
        Invoke ("GameEnd", 1f);
    }

    public void UpdateUnitCount (int count) {
        track.UpdateUnitCount (currentRound, count);
    }

    public void ChangeArrowColor (bool canPass) {
        track.ChangeArrowColor (currentRound, canPass);
    }

    public void UpdateScore () {
        // Each scored piece adds the level number, for example 5 points per piece at level 5.
        score += Level;
        ui.UpdateGame (Level, score);
    }

    public void ResetScore () {
        score = 0;
        ui.UpdateGame (Level, score);
        SaveData ();
    }

    public void OnClickStart () {
        if (!CheckRecommend ()) {
            pao.MoveCamera ();
            ui.StartGame ();
            gameState.OnStart ();
        }
    }

    public void StartWithNewSkin () {
        pao.MoveCamera ();
        ui.StartGame ();
        gameState.OnStart ();
    }

    /// <summary>
    /// Builds the level and starts at once, whereas GameStart only prepares it and waits for
    /// OnClickStart.
    /// </summary>
    public void GameStartImmediately () {
        Born ();
        pao.MoveCamera ();
        ui.StartGame ();
        gameState.OnStart ();
    }
    public void GameStart () {
        var c = SkinManager.Instance.GetEquipped ();
        pao.ChangeSkin (c);
        Born ();
    }

    public void GameStop () {
        // Stopping also empties the power meter and resets the skill UI.
        gameState.OnStop ();
        building.circle3D.GetComponent<Circle3D>().GameStop();
        ui.skillUI.GetComponent<SkillUI>().GameStop();
    }

    public int GetGameState () {
        return gameState.GetGameState ();
    }

    public Vector3 GetPaoPosition () {
        return pao.transform.position;
    }

    public Vector3 GetPaoEulerAngles () {
        return pao.transform.localEulerAngles;
    }

    public void Shake () {
        pao.ShakeCamera ();
    }

    public void AddPower (bool isAdd) {
        ui.AddPower (isAdd);
    }

    public void ChangeSkin (string colorName) {
        pao.ChangeSkin (colorName);
    }

    public void SuperMode () {
        // Super mode lets the next obstacle hit break the obstacle instead of ending the game, and
        // empties the power meter.
        gameMode = 1;
        building.circle3D.GetComponent<Circle3D>().GameStop();
        pao.SuperTime ();
    }

    public void SkillFull () {
        building.circle3D.GetComponent<Circle3D>().SkillFull();
    }

    public int GetGameMode () {
        return gameMode;
    }
}
