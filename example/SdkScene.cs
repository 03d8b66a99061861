// The host's part of the kit's Test scene: the Test object with its five input fields and its pay
// and advert buttons wired, and the debug console, as Unity's scene holds them.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SdkScene
{
    public static void Build()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("debugConsole").AddComponent<DebugConsole>();
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        var test = new GameObject("Test", typeof(RectTransform)).AddComponent<Test>();
        test.transform.SetParent(canvas.transform, false);
        var fields = new InputField[5];
        for (int i = 0; i < fields.Length; i++)
        {
            var field = new GameObject("Input" + (i + 1), typeof(RectTransform));
            field.transform.SetParent(test.transform, false);
            fields[i] = field.AddComponent<InputField>();
        }
        test.input1 = fields[0];
        test.input2 = fields[1];
        test.input3 = fields[2];
        test.input4 = fields[3];
        test.input5 = fields[4];
        foreach (var name in new[] { "BtnPay", "BtnAdvert" })
        {
            var button = new GameObject(name, typeof(RectTransform));
            button.transform.SetParent(test.transform, false);
            button.AddComponent<Button>().onClick.AddListener(name == "BtnPay" ? (UnityEngine.Events.UnityAction)test.ClickPay : test.ClickAdvert);
        }
    }
}
