// The host's part of the game scene: the objects that Unity's scene holds, with their public
// fields wired as the scene would. The example and the tests build the game through it.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Every object made here carries a RectTransform. With a parent, it joins without keeping its
    /// world position, so x and y are offsets local to the parent. For example, the sound button
    /// sits at (300, 600) from GameUI.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text MakeText(string name, GameObject parent, float y = 0)
    {
        return Make(name, parent, 0, y).AddComponent<Text>();
    }

    static Image MakeImage(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// The click handler is attached at once, so Program's click command can press the button with
    /// no further wiring.
    /// </summary>
    static Button MakeButton(string name, GameObject parent, UnityEngine.Events.UnityAction click, float y = 0)
    {
        var button = Make(name, parent, 0, y).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    public static void Build()
    {
        // Unity's UI delivers button clicks through an EventSystem, so one is made before any
        // button.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        var audio = new GameObject("AudioPlay");
        var play = audio.AddComponent<AudioPlay>();
        play.FCAudio = audio.AddComponent<AudioSource>();
        // Three clips are loaded from Resources/audio in the order hit, obstacle, coin, and an
        // asset that is not found leaves null in its slot.
        play.FuChuAudio = new[] { Resources.Load<AudioClip>("audio/hit"), Resources.Load<AudioClip>("audio/obstacle"), Resources.Load<AudioClip>("audio/coin") };

        var water = new GameObject("water");
        water.AddComponent<MeshRenderer>();
        water.transform.position = new Vector3(0, -0.5f, 0);

        var circle = new GameObject("circle3D");
        circle.AddComponent<MeshFilter>();
        circle.AddComponent<MeshRenderer>();
        circle.AddComponent<Circle3D>();

        var pao = new GameObject("Pao").AddComponent<Pao>();
        var camera = new GameObject("Camera").AddComponent<Camera>();
        // The camera is a child of Pao at local (0, 6, -8), so it keeps 6 units up and 8 back
        // along Pao's own axes wherever Pao moves.
        camera.transform.SetParent(pao.transform);
        camera.transform.localPosition = new Vector3(0, 6, -8);
        // The loaded model is copied and renamed "pao", so the path Pao/pao reaches it.
        var model = Object.Instantiate(Resources.Load<GameObject>("pao/pao_default"));
        model.name = "pao";
        model.transform.SetParent(pao.transform);
        pao.myCamera = camera;
        pao.paoGameObject = model;
        // Pao and Building are handed the same circle3D object.
        pao.circle3D = circle;

        new GameObject("Track").AddComponent<Track>();
        new GameObject("building").AddComponent<Building>().circle3D = circle;

        // GameUI and its children sit under the Canvas, so Program's paths start at GameUI, as in
        // GameUI/BtnStart.
        var canvas = Make("Canvas");
        var ui = Make("GameUI", canvas).AddComponent<GameUI>();
        ui.LevelText = MakeText("LevelText", ui.gameObject, 600);
        ui.ScoreText = MakeText("ScoreText", ui.gameObject, 540);
        MakeImage("ImageLogo", ui.gameObject);
        MakeButton("BtnStart", ui.gameObject, ui.OnClickStart, -200);
        MakeButton("BtnSkin", ui.gameObject, ui.OnClickSkin, -320);
        MakeButton("BtnDaily", ui.gameObject, ui.OnClickDaily, -440);

        // SkillUp hangs under GameUI at (-250, -560), while SkillUI further down hangs straight
        // under the canvas at (250, -560). Their paths therefore read GameUI/SkillUp/BtnUp and
        // SkillUI/Btn.
        var up = Make("SkillUp", ui.gameObject, -250, -560).AddComponent<SkillUp>();
        up.btnUp = MakeButton("BtnUp", up.gameObject, up.onClickUp);
        up.arrowUp = MakeImage("ArrowUp", up.gameObject);
        up.textValue = MakeText("TextValue", up.gameObject);
        up.textCost = MakeText("TextCost", up.gameObject);

        var sound = Make("SoundBtn", ui.gameObject, 300, 600).AddComponent<SoundBtn>();
        MakeButton("Btn", sound.gameObject, sound.OnClick);
        sound.offImage = MakeImage("Off", sound.gameObject);
        sound.onImage = MakeImage("On", sound.gameObject);

        var skill = Make("SkillUI", canvas, 250, -560).AddComponent<SkillUI>();
        MakeButton("Btn", skill.gameObject, skill.OnClick);
        skill.imageRedpoint = MakeImage("Redpoint", skill.gameObject);
        skill.imageAdd = MakeImage("Add", skill.gameObject);
        skill.imageYellow = MakeImage("Yellow", skill.gameObject);
        skill.imageBubble = MakeImage("Bubble", skill.gameObject);
        // GameUI is given the two skill objects as GameObjects rather than as their components.
        ui.skillUI = skill.gameObject;
        ui.skillUP = up.gameObject;

        var fps = Make("FPS", canvas, -300, 600);
        fps.AddComponent<FPS>().FPSText = fps.AddComponent<Text>();

        // GameControl is made last, after the water, the UI and the coin text it is handed all
        // exist.
        var control = new GameObject("GameControl").AddComponent<GameControl>();
        control.waterOject = water;
        control.gameUIObj = ui.gameObject;
        control.coinText = MakeText("CoinText", ui.gameObject, 600);
    }
}
