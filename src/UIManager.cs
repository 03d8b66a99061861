/*
 * Keeps one panel object per UIPanelType, loaded from UI/panel/TYPE under the canvas on first use,
 * and a stack of open panels. Pushing pauses the top panel and enters the new one; popping exits
 * the top and resumes the one below.
 */
using System.Collections.Generic;
using UnityEngine;

public enum UIPanelType {
    DAILY_PANEL,
    SKIN_PANEL,
    PASS_PANEL,
    RELIVE_PANEL,
    SHOP_PANEL,
    NEXT_PANEL,
}

/// <summary>
/// Opens the panels under the canvas on a stack. Each panel's view (UI/panel/TYPE) is made once and
/// then reused.
/// </summary>
public class UIManager : SharedInstance<UIManager> {
    Dictionary<UIPanelType, BasePanel> panels = new Dictionary<UIPanelType, BasePanel> ();
    Stack<BasePanel> panelStack = new Stack<BasePanel> ();

    BasePanel GetPanel (UIPanelType type) {
        BasePanel panel;
        // A cached panel whose object was destroyed compares equal to null under Unity's rules, so
        // it is made again.
        if (!panels.TryGetValue (type, out panel) || panel == null) {
            GameObject obj = Instantiate (Resources.Load<GameObject> ("UI/panel/" + type));
            obj.name = type.ToString ();
            obj.transform.SetParent (GameObject.Find ("Canvas").transform, false);
            panel = obj.GetComponent<BasePanel> ();
            panels[type] = panel;
        }
        return panel;
    }

    public void PushPanel (UIPanelType type) {
        if (panelStack.Count > 0) {
            panelStack.Peek ().OnPause ();
        }
        BasePanel panel = GetPanel (type);
        // Pushing a type already on the stack pushes the same instance a second time.
        panelStack.Push (panel);
        panel.OnEnter ();
    }

    public void PopPanel () {
        // Popping an empty stack does nothing.
        if (panelStack.Count <= 0) {
            return;
        }
        panelStack.Pop ().OnExit ();
        if (panelStack.Count > 0) {
            panelStack.Peek ().OnResume ();
        }
    }
}
